/*
 * Drives a boss enemy through states stepped in FixedUpdate. GetCalled sets health from difficulty
 * and starts GETTING_ACTIVATED, which glides the boss toward an entry point near the left of the
 * camera rect. On arrival it turns ACTIVE: it sways, traces an ellipse, fires its bullet when
 * available and hurts the player on contact. Once health falls below zero it reports the defeat,
 * runs back to its start at triple speed and disables its GameObject. TakeDamage lowers health,
 * adds the same amount to the score and plays hit feedback.
 */
using UnityEngine;

public class A_EnemyColossus : A_BaseFlyingObject {
	
	private enum State {INACTIVE, ACTIVE, GETTING_ACTIVATED, GETTING_DEACTIVATED};
	private State state;

	private Vector3 vDestinationPos;
	private Vector3 vLaserDestination;

	public float fSpeed = 4.0f;
	
	public Transform transformEye;
	public A_Player player;
	public A_ColossusBullet bullet;
	public A_GameManager gm;

	public bool bStartEnabled;
	
	public ParticleSystem hitParticle;

	public int health;

	public float minHealth;
	public float maxHealth;

	public AudioClip[] acHit;
	public AudioClip acHiss;

	private Vector3 vPosForGettingActivated;
	private Vector3 vPosForGettingInactivated;

	private bool bIsAbleToDamagePlayerByTouch;

	public int[] healthsByDifficulty;
	public float fCallDelay;

	private void Start()
	{
		vDestinationPos = new Vector3(0, 0, 0);
		
		// The entry point is the camera position with x set 4 past the rect's left edge and z set
		// to the boss's own z; the exit point is where the boss starts.
		float fBufferX = gm.a_camera.CameraPixelRect().xMin + 4;

		vPosForGettingActivated = gm.a_camera.transform.position;
		vPosForGettingActivated.x = fBufferX;
		vPosForGettingActivated.z = transform.position.z;

		vPosForGettingInactivated = transform.position;

		if(!bStartEnabled)
			Deactivate();
		else
			GetCalled(1);
	}

	public bool IsAlive()
	{
		return state != State.INACTIVE;
	}

	private void Deactivate()
	{
		bIsAbleToDamagePlayerByTouch = false;
		ChangeState(State.INACTIVE);
		gameObject.SetActive(false);
	}

	public void GetCalled(float difficulty)
	{
		bullet.rigidbody2D.WakeUp();
		// Example: minHealth 100, maxHealth 300 and difficulty 0.5 give 200, and Start's call with
		// 1 gives maxHealth.
		health = (int)Mathf.Lerp(minHealth, maxHealth, difficulty);
		ChangeState(State.GETTING_ACTIVATED);
		audio.clip = acHiss;
		audio.pitch = 1;
		audio.Play();
	}

	private void FireBullet()
	{
		bullet.Fire(transformEye.position, player.transform.position);
	}

	public float fHangedRotationMaxAngle = 10.0f;
	public float fHangedRotationTimeFactor = 5.0f;
	private void ChangeHangedRotation()
	{
		Quaternion qTemp = transform.rotation;

		// The goal tilt swings within plus or minus fHangedRotationMaxAngle. RotateTowards turns
		// at most 1 degree per call, so the tilt lags when the goal moves faster.
		float fBufferAngle = fHangedRotationMaxAngle * Mathf.Sin(Time.time * fHangedRotationTimeFactor);

		Quaternion qGoal = Quaternion.Euler(0, 0, fBufferAngle);
		transform.rotation = Quaternion.RotateTowards(qTemp, qGoal, 1);
	}

	private bool IsInScreen()
	{
		Rect rBound = gm.a_camera.CameraPixelRect();
		Vector2 vPos = transform.position;

		return rBound.Contains(vPos);
	}

	private void PlayHitSound(float fMagnitude)
	{
		if(!IsInScreen())
			return;

		// A magnitude of 40 or less gives 0.7, 120 or more gives 1.0, and 80 gives 0.85.
		float fVolume = 0.7f + 0.3f * Mathf.InverseLerp(40, 120, fMagnitude);
		int iClipBufferNumber = Random.Range(0, acHit.Length);

		audio.volume = fVolume;
		audio.pitch = Random.Range(0.6f, 0.9f);
		audio.clip = acHit[iClipBufferNumber];
		audio.Play();
	}

	public void TakeDamage(Vector3 vDmg, Vector3 vDmgPos, bool bDidPlayerGiveDamage)
	{
		// The magnitude is truncated, so a hit of 57.9 takes 57 health and adds 57 to the score.
		int iDmgBuffer = (int)vDmg.magnitude;
		
		print("Damage: " + iDmgBuffer);
		health -= iDmgBuffer;

		gm.IncreaseScore(iDmgBuffer);

		PlayHitSound(vDmg.magnitude);

		hitParticle.transform.position = vDmgPos;
		hitParticle.Play(true);
	}

	

	private void KinematicMovement(Vector3 vDst, float fDeltaTime, bool bIsRunning = false)
	{
		Vector3 vDiff = vDst - transform.position;
		// With fSpeed 4 and a 0.02 s step the boss moves at most 0.08 units, or 0.24 while
		// running.
		float fClamp = fSpeed * fDeltaTime;

		if(bIsRunning)
			fClamp *= 3;

		vDiff = Vector3.ClampMagnitude(vDiff, fClamp);
		
		transform.position = LimitedPosition(transform.position + vDiff);
	}

	private Vector3 LimitedPosition(Vector3 vDesiredPos)
	{
		if(vDesiredPos.y < 2)
			vDesiredPos.y = 2;

		return vDesiredPos;
	}

	private float fActivationTime;
	private void CircularMovement(float fDeltaTime)
	{
		float fPhase = Time.fixedTime - fActivationTime;

		float fScaleX = 1.0f;
		float fScaleY = 3.0f;

		// Each step adds the velocity (sin, 3 cos) of the time since arrival. The boss therefore
		// moves along an ellipse that starts at its arrival point, spans 2 units in x and 6 in y,
		// and repeats about every 6.3 s.
		Vector3 vDisplacement = new Vector3(fScaleX * Mathf.Sin(fPhase), fScaleY * Mathf.Cos(fPhase), 0);
		transform.position += fDeltaTime * vDisplacement;
	}

	private void AimAndFire()
	{
		if(bullet.IsAvailable())
			FireBullet();
	}
	private void ChangeState(State newState)
	{
		state = newState;
		print(newState);
	}

	private void HandleStateActive(float fDeltaTime)
	{
		if(health < 0) 
		{
			ChangeState(State.GETTING_DEACTIVATED);
			gm.ReportColossusDefeat();
			return;
		}

		HarmPlayerIfHeCollides();

		ChangeHangedRotation();
		CircularMovement(fDeltaTime);
		AimAndFire();
	}


	private void HandleStateGettingActivated(float fDeltaTime)
	{	
		// The entry point is approached from the left. On arrival, touch damage is armed and the
		// ellipse phase is anchored to this moment.
		if(transform.position.x < vPosForGettingActivated.x)
			KinematicMovement(vPosForGettingActivated, fDeltaTime);
		else
		{
			bIsAbleToDamagePlayerByTouch = true;
			fActivationTime = Time.fixedTime;
			ChangeState(State.ACTIVE);
		}
	}

	private void HandleStateGettingDeactivated(float fDeltaTime)
	{
		if(transform.position.x > vPosForGettingInactivated.x)
		{
			KinematicMovement(vPosForGettingInactivated, fDeltaTime, true);
		}
		else
			Deactivate();
	}

	private void FixedUpdate()
	{
		if(state == State.ACTIVE)
			HandleStateActive(Time.fixedDeltaTime);
		else if(state == State.GETTING_ACTIVATED)
			HandleStateGettingActivated(Time.fixedDeltaTime);
		else if(state == State.GETTING_DEACTIVATED)
			HandleStateGettingDeactivated(Time.fixedDeltaTime);
	}

	private void SetAbleToDamagePlayerByTouch()
	{
		bIsAbleToDamagePlayerByTouch = true;
	}

	private void HarmPlayerIfHeCollides()
	{
		if(!bIsAbleToDamagePlayerByTouch)
			return;

		float fMinimumRadialDistance = 4.8f;

		// After a hit within 4.8 units, touch damage stays off for 0.3 s, so one contact hurts the
		// player only once per interval.
		if(Vector3.Distance(collider2D.transform.position, player.transform.position) < fMinimumRadialDistance)
		{
			gm.DamagePlayer(Vector3.left);
			bIsAbleToDamagePlayerByTouch = false;
			Invoke("SetAbleToDamagePlayerByTouch", 0.3f);
		}
	}
}
