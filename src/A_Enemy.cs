/*
 * An enemy that steers toward the player each physics step and dies when it is hit hard enough. It
 * explodes on ground contact while dead, on touching the player, or on leaving the screen. Init
 * must run first to link the game manager, camera and player, and Reset restores a living, flying
 * state. Collisions pass damage to the game manager according to the other object's name, and
 * Explode deactivates the object one second later.
 */
using UnityEngine;

public class A_Enemy : A_BaseFlyingObject
{
	public A_Player player;
	public A_GameManager gm;
	public float fMovementForce;
	public float fMinMovementForce;
	private float fMaxMovementForceForCurrentDifficulty;
	float fMaxMovementForce = 12;

	private Vector2 vDestinationDir;
	public bool bIsDead = false;
	private bool bIsFlying = true;
	public float fTimeToGetBackToFlying = 2f;
	public float fMinHitSpeedMagnitude;

	public int id;

	private A_Camera a_camera;

	public float fDestinationDegree;

	public A_Shining shining;
	public Sprite spriteDeadLeft;
	public Sprite spriteDeadRight;
	private bool bIsExploding;
	public ParticleSystem explosionParticle;
	public ParticleSystem hitParticle;
	public AudioClip[] acHit;

	private bool IsInScreen()
	{
		Rect rectCameraPixels = gm.a_camera.CameraPixelRect();
		Vector2 vPos = transform.position;
		return rectCameraPixels.Contains(vPos);
	}

	private void PlayHitSound(float fMagnitude)
	{
		if (!IsInScreen()) return;
		// Volume rises from 0.6 at hit speed 40 to 1.0 at 120 and is clamped outside that range.
		// For example, a speed of 80 gives 0.8.
		float fVolume = 0.6f + (0.4f * Mathf.InverseLerp (40, 120, fMagnitude));
		int idx = Random.Range (0, acHit.Length);
		audio.clip = acHit [idx];
		audio.pitch = Random.Range (0.8f, 1.2f);
		audio.volume = fVolume;
		audio.Play ();
	}

	// Use this for initialization
	void Start ()
	{
		vPrevPos = new Vector3 (0, 0, 0);
	}

	private void ExplodeIfOffscreen()
	{
		Rect rectCameraPixels = a_camera.CameraPixelRect ();

		// The 8-unit margin applies only to the sides. Below the bottom edge the enemy explodes
		// with no margin, and nothing checks the top edge.
		float fMargin = 8;
		
		if (transform.position.x + fMargin < rectCameraPixels.xMin) Explode();
		if (transform.position.x - fMargin > rectCameraPixels.xMax) Explode();
		if (transform.position.y < rectCameraPixels.yMin) Explode();
		
	}

	public void Init(int _id, A_GameManager _gm, Transform parentGroup, A_Player _player)
	{
		gm = _gm;
		id = _id;
		name = "Enemy " + id;
		transform.parent = parentGroup;
		player = _player;
		a_camera = gm.a_camera;
		Reset ();
	}
	
	private void GetBackToFlying()
	{
		bIsFlying = true;
		rigidbody2D.fixedAngle = true;
	}
	private void Explode()
	{
		// The flag makes sure that repeated calls, such as several offscreen checks in one step,
		// report the destruction to the game manager only once.
		if (bIsExploding) return;
		collider2D.enabled = false; 
		bIsExploding = true;
		shining.gameObject.SetActive (false);
		rigidbody2D.velocity = Vector3.zero;
		gm.ReportDestroyedEnemy ();
		explosionParticle.Emit (1);
		spriteRenderer.enabled = false;
		Invoke ("InvokedSetInactive", 1f);
	}

	private void InvokedSetInactive()
	{
		gameObject.SetActive (false);
	}

	/// <summary>
	/// A dead enemy stops applying its flight force and may rotate freely, so it falls under
	/// gravity.
	/// </summary>
	private void Die()
	{
		gm.IncreaseScore (10);
		bIsFlying = false;
		bIsDead = true;
		rigidbody2D.fixedAngle = false;
		shining.StopShining ();
		spriteRenderer.sprite = (bIsTurnedLeft) ? spriteDeadLeft : spriteDeadRight;
	}

	public void GetHit(Vector3 vHitSpeed, bool bExplode, bool bWasItWeight, bool bIsSilent = false)
	{
		float fHitMagnitude = vHitSpeed.magnitude;
		// Order matters here. Weak hits are ignored even when an explosion is asked for, and the
		// explosion is checked before the dead test, so a dead enemy can still explode.
		if (fHitMagnitude < fMinHitSpeedMagnitude)
			return;

		if (bExplode)
		{
			Explode();
			return;
		}

		if (bIsDead)
			return;

		if (!bIsSilent)
		{
			PlayHitSound(fHitMagnitude);
		}
		if (bWasItWeight)
		{
			hitParticle.gameObject.SetActive (true);
			hitParticle.Play (true);
		}
		Die ();
	}

	private float MaxMovementForceByDifficulty(float fDifficulty)
	{
		// Difficulty is clamped to 0..1 by Lerp and scales the force ceiling. For example, a
		// minimum of 4 and difficulty 0.5 give 8, with the fixed maximum of 12.
		return Mathf.Lerp (fMinMovementForce, fMaxMovementForce, fDifficulty);
	}

	public void Reset()
	{
		collider2D.enabled = true;
		fMaxMovementForceForCurrentDifficulty = MaxMovementForceByDifficulty (gm.fDifficulty);
		fMovementForce = Random.Range (fMinMovementForce, fMaxMovementForceForCurrentDifficulty);
		bIsFlying = true;
		bIsDead = false;
		shining.gameObject.SetActive (true);
		shining.StartShining ();
		hitParticle.gameObject.SetActive (false);
		spriteRenderer.sprite = spriteRight;
		spriteRenderer.enabled = true;
		bIsExploding = false;
	}

	private void FlyToDestination()
	{
		// Subtracting gravity inside the force cancels it, so the net acceleration is
		// fMovementForce along the direction to the player.
		rigidbody2D.AddForce (rigidbody2D.mass * ((vDestinationDir * fMovementForce) - Physics2D.gravity));
	}

	private void UpdateDestination(bool bIsDstPlayer = true)
	{
		vDestinationDir = (player.transform.position - transform.position).normalized;
	}

	protected void ChangeSpriteRotationByTarget(Vector3 vTarget, bool bOnlyFlip=false)
	{
		Vector3 vSteeringForce = (vTarget - transform.position).normalized;
		bIsTurnedLeft = (vSteeringForce.x < 0);
		spriteRenderer.sprite = (bIsTurnedLeft) ? spriteLeft : spriteRight;

		float fDegRotation = Mathf.Atan2 (vSteeringForce.y, vSteeringForce.x) * Mathf.Rad2Deg;
		// Angles on the left are turned by 180° so that the left-facing sprite tilts the right
		// way. For example, 135° becomes 315°, wraps to -45°, and is clamped to -40°.
		if (fDegRotation >= 90f || fDegRotation < -90f)
			fDegRotation += 180f;

		if (fDegRotation >= 180f) fDegRotation -= 360;
		if (fDegRotation <= -360f) fDegRotation += 360;

		fDegRotation = Mathf.Clamp (fDegRotation, -40f, 40f);

		Quaternion qRot = Quaternion.Euler (new Vector3 (0, 0, fDegRotation));
		transform.rotation = qRot;
	}

	void FixedUpdate()
	{
		UpdateLanrevelSpeedFixedUpdate ();

		if (bIsFlying)
		{
			UpdateDestination();
			FlyToDestination();
			ChangeSpriteRotationByTarget(player.transform.position);
		}
		ExplodeIfOffscreen();
	}

	private Vector2 RelativeSpeedBetweenWeight()
	{
		return vLanrevelSpeed - player.weight.vLanrevelSpeed;
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		Vector3 vRelativeCollidingSpeed = new Vector3 (0, 0, 0);

		A_BaseFlyingObject flyingObject;
		flyingObject = col.gameObject.GetComponent ("A_BaseFlyingObject") as A_BaseFlyingObject;

		bool bWasItWeightThatHits = (col.gameObject.name == sWeightName);

		// Without the base component, the other object counts as still, so the impact speed is
		// this enemy's own estimate.
		if (flyingObject == null)
		{
			vRelativeCollidingSpeed = vLanrevelSpeed;
		}
		else
		{
			vRelativeCollidingSpeed = RelativeSpeedBetweenFlyingObject(flyingObject);
		}

		if (col.gameObject.name != sPlayerName)
		{
			bool bExplode = false;
			// Ground contact explodes only an enemy that was already dead. A living one is knocked
			// down by GetHit if the relative speed is high enough.
			if (bIsDead)
			{
				if (col.gameObject.name == sGroundName)
				{
					bExplode = true;
				}
			}
			
			if (col.gameObject.name == sGroundName)
			{
			}
			else if (col.gameObject.name == sNemesisName)
			{
				gm.DamageNemesis(vRelativeCollidingSpeed,false);
			}
			else if (col.gameObject.name == sColossusName)
			{
				gm.DamageColossus(vRelativeCollidingSpeed,col.contacts[0].point,true);
			}
			GetHit (vRelativeCollidingSpeed,bExplode,bWasItWeightThatHits);
		}
		else
		{
			// Touching the player always explodes the enemy, whatever its speed and even if it is
			// dead, and the relative speed is passed on as damage.
			DamagePlayerAndExplode(vRelativeCollidingSpeed);
		}
	}

	private void DamagePlayerAndExplode(Vector3 vHitSpeed)
	{
		Explode ();
		gm.DamagePlayer (vHitSpeed);
	}

	void OnCollisionStay2D(Collision2D col)
	{
		// Resting on the ground explodes a dead enemy and lets a living one fly again with its
		// rotation locked.
		if (col.gameObject.name == sGroundName)
		{
			if (bIsDead)
			{
				Explode();
			}
			else
			{
				GetBackToFlying();
			}
		}
	}
}
