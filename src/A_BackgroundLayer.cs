/*
 * Scrolls a two-sprite background strip leftward and loops it. Init must run before Move, because
 * Move reads the camera that Init takes from the game manager.
 */
using UnityEngine;

public class A_BackgroundLayer : MonoBehaviour {
	public float fSpeed;
	public SpriteRenderer A;
	public SpriteRenderer B;
	private A_GameManager gm;
	private A_Camera a_camera;

	public bool bIsConstantlyMoving;
	void Start () {
	
	}

	public void Init(A_GameManager _gm)
	{
		B.sprite = A.sprite;
		B.sortingOrder = A.sortingOrder;
		Vector3 v = A.transform.position;
		// Putting B at A's right bound makes the two copies tile with no gap.
		v.x = A.bounds.max.x;
		B.transform.position = v;
		gm = _gm;
		a_camera = _gm.a_camera;
	}

	public void Move (float fDeltaTime) {
		transform.Translate (new Vector3(-fSpeed * fDeltaTime, 0, 0));
		// Once B's position has passed the camera's left edge, the layer jumps so that its origin
		// takes B's x, and the strip starts over.
		if (B.transform.position.x < a_camera.rectPixelRect.xMin)
		{
			Vector3 v = transform.position;
			v.x = B.transform.position.x;
			transform.position = v;
		}
	}


	void FixedUpdate()
	{
		if (bIsConstantlyMoving)
			Move (Time.fixedDeltaTime * 0.1f);
	}
}
