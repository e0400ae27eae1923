/*
 * A reusable projectile fired on an arc toward a target. Fire sets a launch velocity so that
 * gravity brings the bullet to the target, and the collider starts as a trigger. Disable stops the
 * bullet and marks it available again only after 0.2 s, so callers should check IsAvailable before
 * firing it again.
 */
using UnityEngine;

public class A_ColossusBullet : A_BaseFlyingObject {
	public A_GameManager gm;
	private const float fDelayForGettingAvailable = 0.2f;

	public ParticleSystem particle;
	public ParticleSystem explosionParticle;
	private Vector3 vDir;


	public float fSpeed;

	private bool bIsEnabled;
	private bool bIsAvailable = true;
	public float fForce;

	public float fDamage;

	private A_Camera aCamera;

	public AudioClip acGetFired;

	public bool bDidItHitAnything = false;

	public bool IsEnabled()
	{
		return bIsEnabled;
	}

	public bool IsAvailable()
	{
		return bIsAvailable;
	}

	// Use this for initialization
	void Start () {
		vDir = new Vector3(-1, 0, 0);
		Disable ();
		aCamera = gm.a_camera;
	}

	private void PlayGetFiredSound()
	{
		audio.clip = acGetFired;
		audio.Play ();
	}

	private void DisableIfOffscreen()
	{
		Rect rectCameraPixels = aCamera.CameraPixelRect ();
		float fMargin = 1;
		if (transform.position.x + fMargin < rectCameraPixels.xMin) { Disable();return; }
		if (transform.position.x - fMargin > rectCameraPixels.xMax) { Disable();return; }
		if (transform.position.y < rectCameraPixels.yMin) { Disable();return; }
		if (transform.position.y - 4 > rectCameraPixels.yMax) { Disable();return; }
	}

	private void SetAsAvailable()
	{
		bIsAvailable = true;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		UpdateLanrevelSpeedFixedUpdate ();
		if (bIsEnabled)
		{
			DisableIfOffscreen();
		}
	}

	private float CalculateTimeBulletReaches(Vector2 vStartPos, Vector2 vTargetPos)
	{
		// Flight time is the straight-line distance divided by fSpeed. For example, a distance of
		// 10 at speed 5 gives 2 s.
		return (vTargetPos - vStartPos).magnitude / fSpeed;
	}

	private Vector3 CalculateSpeedForReaching(float fTimeItWillLand, Vector2 vStartPos, Vector2 vTargetPos)
	{
		vStartPos = transform.position;
		Vector2 vDistance = vTargetPos - vStartPos;
		// Solving target = start + v·t + g·t²/2 for v gives distance/t − g·t/2. For example,
		// distance (10,0), t=2 and g=(0,−10) give (5,10). The start point comes from the
		// transform, which Fire has already set.
		return (vDistance / fTimeItWillLand) - (Physics2D.gravity * fTimeItWillLand / 2);
	}


	public void Fire(Vector3 vStartPos, Vector3 vTargetPos)
	{
		bDidItHitAnything = false;
		rigidbody2D.WakeUp ();
		// Cancelling a pending SetAsAvailable stops an earlier Disable's delayed call from marking
		// this live shot as available.
		CancelInvoke ("SetAsAvailable");
		bIsEnabled = true;
		bIsAvailable = false;
		// Both points move by the same small z offset, so the direction and the velocity stay the
		// same.
		Vector3 vChange = new Vector3 (0, 0, -0.05f);
		vStartPos += vChange;
		vTargetPos += vChange;
		transform.position = vStartPos;
		vDir = vTargetPos - vStartPos;
		vDir.z = 0;
		vDir.Normalize ();

		float fTimeItWillLand = CalculateTimeBulletReaches (vStartPos, vTargetPos);

		rigidbody2D.velocity = CalculateSpeedForReaching (fTimeItWillLand, vStartPos, vTargetPos);

		collider2D.enabled = true;
		collider2D.isTrigger = true;
		particle.gameObject.SetActive (true);
		particle.Play ();
		particle.enableEmission = true;
		PlayGetFiredSound ();
	}

	public void Disable()
	{
		bIsEnabled = false;
		collider2D.enabled = false;
		particle.enableEmission = false;
		particle.Stop ();
		particle.gameObject.SetActive (false);
		rigidbody2D.Sleep ();
		explosionParticle.Play();
		Invoke ("SetAsAvailable", fDelayForGettingAvailable);
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.collider.name == sPlayerName) {
			gm.DamagePlayer(fDamage * vDir);
			Disable();
		}
		else if (col.collider.name == sGroundName) {
			Disable();
		}

		// The colossus takes damage only if the bullet has already touched another collider since
		// Fire. Every contact that isn't the colossus sets that flag, including player and ground
		// hits.
		if (col.collider.name == sColossusName)
		{
			if (bDidItHitAnything)
			{
				gm.DamageColossus(rigidbody2D.velocity,col.contacts[0].point,false);
				Disable ();
			}
		}
		else {
			bDidItHitAnything = true;
		}
	}

	void OnCollisionStay2D(Collision2D col)
	{
		
	}

	void OnTriggerExit2D(Collider2D colliderOther)
	{
		// When the first overlap ends, the collider becomes solid, so later contacts raise
		// collision events.
		collider2D.isTrigger = false;
	}

}
