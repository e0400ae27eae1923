/*
 * Base for moving sprites: it keeps a velocity estimate taken from the position change over each
 * step, turns the sprite left or right toward a target, and can cancel gravity. A subclass must
 * call one of the speed-update methods every step so that vLanrevelSpeed stays current for
 * RelativeSpeedBetweenFlyingObject. The name strings are matched against the names of colliding
 * objects.
 */
using UnityEngine;

public class A_BaseFlyingObject : MonoBehaviour
{
	public Vector3 vLanrevelSpeed;
	protected Vector3 vPrevPos;
	
	public SpriteRenderer spriteRenderer;
	public Sprite spriteLeft;
	public Sprite spriteRight;
	
	protected string sWeightName = "Weight";
	protected string sPlayerName = "Player";
	protected string sGroundName = "Ground";
	protected string sNemesisName = "Nemesis";
	protected string sColossusName = "Colossus";
	protected string sColossusBulletName = "ColossusBullet";
	
	public bool bIsTurnedLeft = true;
	
	protected void TurnLeft()
	{
		spriteRenderer.sprite = spriteLeft;
		bIsTurnedLeft = true;
	}
	protected void TurnRight()
	{
		spriteRenderer.sprite = spriteRight;
		bIsTurnedLeft = false;
	}
	
	/// <summary>
	/// The sprite flips only when the target is on the other side. For example, facing left at x=2
	/// with the target at x=5 turns it right.
	/// </summary>
	protected void ChangeDirection(Vector3 vTarget)
	{
		if (bIsTurnedLeft)
		{
			if (transform.position.x < vTarget.x)
				TurnRight();
		}
		else
		{
			if (transform.position.x > vTarget.x)
				TurnLeft();
		}
	}


	protected void UpdateLanrevelSpeedFixedUpdate()
	{
		vLanrevelSpeed = (transform.position - vPrevPos) / Time.fixedDeltaTime;
		vPrevPos = transform.position;
	}
	protected void UpdateLanrevelSpeedNormalUpdate(float fDeltaTime)
	{
		vLanrevelSpeed = (transform.position - vPrevPos) / fDeltaTime;
		vPrevPos = transform.position;
	}
	public Vector2 RelativeSpeedBetweenFlyingObject(A_BaseFlyingObject flyingObject)
	{
		return vLanrevelSpeed - flyingObject.vLanrevelSpeed;
	}

	protected void FloatInAir()
	{
		// A force of mass times negative gravity gives zero net gravity acceleration, so the body
		// hovers.
		rigidbody2D.AddForce(rigidbody2D.mass * -Physics2D.gravity);
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
