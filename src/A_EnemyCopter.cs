/*
 * Runs a flying rival that swings a weight, using a state machine stepped in FixedUpdate. Activate
 * sets health from difficulty and, 0.7 s later, arms the weight and starts approaching the player.
 * UNDECIDED picks the next state: inside 5 units of the player it backs off, beyond 8 it
 * approaches, and in between it swings the weight around the player. A visible power-up overrides
 * these player states. Each accepted hit knocks the rival back through physics and dazes it
 * briefly; at zero health it runs off to the right.
 */
using UnityEngine;

public class A_EnemyCopter : A_BaseFlyingObject
{
	public A_Player player;
	public A_Weight weight;

	public float fSpeedCircularMovement;
	public float fTrigonometricConstant;
	public float fSpeedForMovingToTarget;

	private float fMaxSwingingDistance = 8f;
	private float fMinSwingingDistance = 5f;
	private float fMaxDistanceFromPlayer = 12f;

	private Vector3 vDestinationDir;

	public int health = 100;

	public AudioClip[] acHit;
	public AudioClip acHiss;

	public ParticleSystem hitParticle;

	private float fDazedCounter;
	private float fTimeToStayDazed = 0.2f;

	private float fXforGettingHidden = 24f;
	public float fMinimumY;

	public float fNemesisCallDelay;

	public enum States
	{
		STATE_UNDECIDED, 
		STATE_SWINGING, 
		STATE_APPROACH_PLAYER, 
		STATE_APPROACH_POWER_UP,
		STATE_UNAPPROACH_PLAYER, 
		STATE_DAZED, 
		STATE_RUN, 
		STATE_WAIT
	};

	public States state = States.STATE_WAIT;

	public Vector3 vStartPos;

	public A_GameManager gm;

	private float fMinHealth = 200;
	private float fMaxHealth = 1000;

	private float fAdditionalSpeed;

	/// <summary>
	/// Adds 2 to the flying speed for 4 s. Each call schedules its own reset, so a second call
	/// within 4 s still ends at the first call's reset.
	/// </summary>
	public void IncreaseSpeed()
	{
		fAdditionalSpeed = 2;
		Invoke("StopIncreasedSpeed", 4);
	}

	public void StopIncreasedSpeed()
	{
		fAdditionalSpeed = 0;
	}

	public void DontChasePlayer()
	{
		spriteRenderer.sprite = spriteRight;
		ChangeState(States.STATE_RUN);
	}

	/// <summary>
	/// The state stays WAIT during the 0.7 s after Activate, so this reads false until
	/// ActivateReally runs.
	/// </summary>
	public bool IsActivated()
	{
		return state != States.STATE_WAIT;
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

		// A magnitude of 40 or less gives 0.3, 120 or more gives 1.0, and 80 gives 0.65.
		float fVolume = 0.3f + 0.7f * Mathf.InverseLerp(40, 120, fMagnitude);
		int iClipBufferNumber = Random.Range(0, acHit.Length);

		audio.volume = fVolume;
		audio.pitch = Random.Range(0.8f, 1.2f);
		audio.clip = acHit[iClipBufferNumber];
		audio.Play();
	}

	/// <summary>
	/// While locked, ChangeState ignores every request except DAZED, so the current state is held
	/// for fTime seconds. A hit can still daze the rival, but the switch out of DAZED then waits
	/// for the unlock.
	/// </summary>
	private void LockStateUnlessDaze(float fTime)
	{
		bIsStateLocked = true;
		Invoke("UnlockState", fTime);
	}

	private bool bIsStateLocked;
	private void UnlockState()
	{
		bIsStateLocked = false;
	}

	public void IncreaseHealth(int inc)
	{
		health += inc;
	}

	private void ChangeState(States newState)
	{
		if(bIsStateLocked && newState != States.STATE_DAZED)
			return;
		
		state = newState;
	}

	public void Activate(float difficulty)
	{
		audio.clip = acHiss;
		audio.Play();

		// Example: difficulty 0.5 gives 600 health, halfway between the 200 and 1000 bounds.
		health = (int)Mathf.Lerp(fMinHealth, fMaxHealth, difficulty);

		weight.gameObject.SetActive(true);
		Invoke("ActivateReally", 0.7f);

	}

	private void ActivateReally()
	{
		print("Nemesis activated");
		weight.Activate();
		// The body is kept kinematic so that scripted position moves are not disturbed by physics;
		// TakeDamage turns this off for the knockback.
		rigidbody2D.isKinematic = true;
		ChangeState(States.STATE_APPROACH_PLAYER);

		spriteRenderer.sprite = spriteLeft;
	}

	public void Deactivate()
	{
		ChangeState(States.STATE_WAIT);
		weight.Deactivate();
	}

	public bool TakeDamage(Vector3 vDmg, bool bDidPlayerGiveDamage)
	{
		int iDmgBuffer = (int)vDmg.magnitude;

		if(iDmgBuffer < 10) // damage must be >= 10 to be considered
			return false;

		// Captured before subtracting, so the defeat is reported only on a hit that takes health
		// from above zero to zero or below.
		bool bIsAlive = health > 0;

		health -= iDmgBuffer;
		
		if(health <= 0 && bIsAlive)
			gm.ReportNemesisDefeat();

		print("Nemesis health: " + health);
		// Knockback: a damage vector of (50, 0) gives a velocity of (5, 0), which physics applies
		// while the rival is dazed.
		fDazedCounter = 0;
		rigidbody2D.isKinematic = false;
		rigidbody2D.velocity = vDmg * 0.1f;

		if(bDidPlayerGiveDamage)
		{
			PlayHitSound(vDmg.magnitude);
			hitParticle.Play(true);
		}

		// A beaten rival is still dazed first; once back in UNDECIDED it sees health at or below
		// zero and runs.
		ChangeState(States.STATE_DAZED);
		return true;
	}

	private bool IsTherePowerUpOnScreen()
	{
		return gm.powerupManager.IsTherePowerUpOnScreen();
	}


	private void Start()
	{
		state = States.STATE_WAIT;

		vStartPos = transform.position;
	}

	private void Update()
	{
	}

	private void HandleStateUndecided()
	{
		// Health is checked first, so a beaten rival runs even when a power-up is on screen.
		if(health <= 0)
		{
			DontChasePlayer();
			return;
		}

		if(IsTherePowerUpOnScreen())
		{
			ChangeState(States.STATE_APPROACH_POWER_UP);
			return;
		}

		if(AreWeTooCloseToPlayer())
		{
			ChangeState(States.STATE_UNAPPROACH_PLAYER);
			return;
		}

		if(AreWeDistantFromPlayer())
		{
			ChangeState(States.STATE_APPROACH_PLAYER);
			return;
		}

		
		ChangeState(States.STATE_SWINGING);
	}

	private void HandleStateDazed()
	{
		// The counter adds fixed steps, so the daze lasts 0.2 s of game time before the body is
		// made kinematic again.
		fDazedCounter += Time.fixedDeltaTime;

		if(fDazedCounter >= fTimeToStayDazed)
		{
			rigidbody2D.isKinematic = true;
			ChangeState(States.STATE_UNDECIDED);
		}
	}

	private void HandleStateApproachPlayer()
	{
		if(gm.powerupManager.IsTherePowerUpOnScreen())
		{
			ChangeState(States.STATE_APPROACH_POWER_UP);
			return;
		}

		ChangeDirection(player.transform.position);
		FlyToDestination(player.transform.position);

		float fBuffer = DistanceFromPlayer();
		
		// The state changes before the lock is taken; taking the lock first would make it refuse
		// this change.
		if(fBuffer < fMinSwingingDistance)
		{
			ChangeState(States.STATE_UNAPPROACH_PLAYER);
			LockStateUnlessDaze(2);
			return;
		}
		else if(fBuffer < fMaxSwingingDistance)
		{
			ChangeState(States.STATE_SWINGING);
			return;
		}
		
	}

	private void HandleStateUnapproachPlayer()
	{
		if(gm.powerupManager.IsTherePowerUpOnScreen())
		{
			ChangeState(States.STATE_APPROACH_POWER_UP);
			return;
		}

		// This mirrors the player's position through our own: with us at (3, 0) and the player at
		// (0, 0), the target is (6, 0), straight away from the player.
		FlyToDestination(2 * transform.position - player.transform.position);

		float fBuffer = DistanceFromPlayer();

		if(fBuffer > fMinSwingingDistance)
		{
			ChangeState(States.STATE_SWINGING);
			LockStateUnlessDaze(2);
			return;
		}
		else if(fBuffer > fMaxDistanceFromPlayer)
		{
			ChangeState(States.STATE_APPROACH_PLAYER);
			return;
		}
	}

	public bool bIsWeightClockwise;

	private void HandleStateSwing()
	{
		if(gm.powerupManager.IsTherePowerUpOnScreen())
		{
			ChangeState(States.STATE_APPROACH_POWER_UP);
			return;
		}

		// vRadial points from the weight to the rival, and (y, -x) turns it a quarter-turn
		// clockwise; it is flipped for the other direction. A force of 25 along it each step keeps
		// the weight circling.
		Vector2 vRadial = transform.position - weight.transform.position;
		vRadial.Normalize();

		Vector2 vTangentialForce = new Vector2();
		vTangentialForce.x = vRadial.y;
		vTangentialForce.y = -vRadial.x;
		
		if(bIsWeightClockwise)
			vTangentialForce *= -1;

		weight.rigidbody2D.AddForce(vTangentialForce * 25);
		
		Vector3 vStraight = player.transform.position - transform.position;
		
		// The target is on the line from the player toward us, at weight.fDistance from the
		// player: player (0, 0), us (10, 0) and fDistance 6 give (6, 0).
		Vector3 vDst = player.transform.position - vStraight.normalized  * weight.fDistance;

		FlyToDestination(vDst, true);
		ChangeDirection(player.transform.position);
	}

	private Vector3 EstimatedPowerupPosWhenWeReachIt(Vector3 vCurrentPowerupPos)
	{
		Vector2 vStart = vCurrentPowerupPos;
		// The power-up's path is taken as its velocity over 10 s. We aim at the point on that path
		// returned for our position, or at the power-up itself once within 0.4 units of that
		// point.
		Vector2 vEnd = vCurrentPowerupPos + gm.powerupManager.VelocityOfCurrentPowerUp() * 10;

		Debug.DrawLine(vStart, vEnd, Color.red);

		
		Vector2 vClosestPointOnPath = A_Common.getProjectionPointWithinBounds(transform.position, vStart, vEnd);
		
		if(Vector2.Distance(vClosestPointOnPath, transform.position) < 0.4f)
			return vCurrentPowerupPos;

		Debug.DrawLine(transform.position, vClosestPointOnPath, Color.green);
		
		return vClosestPointOnPath;
	}

	private void HandleStatePowerUp()
	{
		if(!gm.powerupManager.IsTherePowerUpOnScreen())
		{
			ChangeState(States.STATE_UNDECIDED);
			return;
		}

		Vector3 vTarget = gm.powerupManager.PositionOfCurrentPowerUp();

		FlyToDestination(EstimatedPowerupPosWhenWeReachIt(vTarget));
		// The rival flies to the intercept point but faces the power-up's current position.
		ChangeDirection(vTarget);
	}

	private void HandleStateRun()
	{
		// A target 100 units to the right makes the rival fly right at full step until x reaches
		// 24, where Deactivate is called.
		FlyToDestination(transform.position + Vector3.right * 100f);

		if(transform.position.x >= fXforGettingHidden)
			Deactivate();
	}

	private bool AreWeDistantFromPlayer()
	{
		return fMaxSwingingDistance < Vector3.Distance(transform.position, player.transform.position);
		
	}

	private bool AreWeTooCloseToPlayer()
	{
		return fMinSwingingDistance > Vector3.Distance(transform.position, player.transform.position);
	}

	private float DistanceFromPlayer()
	{
		return Vector3.Distance(transform.position, player.transform.position);
	}
	
	private void FlyToDestination(Vector3 vDst, bool bIsSwinging = false)
	{
		if(bIsSwinging)
		{
			// A swing target below fMinimumY is replaced by the point at height fMinimumY on the
			// circle of radius weight.fDistance around the player, taking the side nearer in x.
			// Example: player (0, 5), fMinimumY 2 and radius 5 give h 3 and offset 4, so the
			// candidates are x 4 and x -4.
			if(vDst.y < fMinimumY)
			{
				Vector2 vPlayerPos = new Vector2(player.transform.position.x, player.transform.position.y);

				float r = weight.fDistance;
				float h = vPlayerPos.y - fMinimumY;


				float xLengthOfBaseOfRightTriangle = r*r - h*h;
				float xOffset = Mathf.Sqrt(xLengthOfBaseOfRightTriangle);

				float x1 = vPlayerPos.x + xOffset;
				float x2 = vPlayerPos.x - xOffset;

				if(Mathf.Abs(x1 - transform.position.x) < Mathf.Abs(x2 - transform.position.x))
					vDst.x = x1;
				else
					vDst.x = x2;

				vDst.y = fMinimumY;
			}

			Debug.DrawLine(transform.position, vDst, Color.red);
		}
		
		Vector3 vDiff = vDst - transform.position;
		
		// The step is capped at base speed plus any boost, times the fixed step, and the result is
		// kept at y 2 or above.
		float fClamp = (fSpeedForMovingToTarget + fAdditionalSpeed) * Time.fixedDeltaTime;
		
		vDiff = Vector3.ClampMagnitude(vDiff, fClamp);
		
		transform.position = LimitedPosition(transform.position + vDiff);
	}

	private Vector3 LimitedPosition(Vector3 vDesiredPos)
	{
		if(vDesiredPos.y < 2f)
			vDesiredPos.y = 2f;

		return vDesiredPos;
	}

	private void CircularFly()
	{
		Vector3 vAccelerationDirection = new Vector3();
		vAccelerationDirection.x = Mathf.Sin(Time.fixedTime * fTrigonometricConstant);
		vAccelerationDirection.y = Mathf.Cos(Time.fixedTime * fTrigonometricConstant);

		vAccelerationDirection *= fSpeedCircularMovement * Time.fixedDeltaTime;

		transform.position = LimitedPosition(transform.position + vAccelerationDirection);
	}

	private void UpdateDestination(bool bIsDstPlayer = true)
	{
		if(bIsDstPlayer)
			vDestinationDir = (player.transform.position - transform.position).normalized;
	}

	private void FixedUpdate()
	{
		if(state == States.STATE_UNDECIDED)
		{
			HandleStateUndecided();
		}
		else if(state == States.STATE_SWINGING)
		{
			HandleStateSwing();
		}
		else if(state == States.STATE_APPROACH_PLAYER)
		{
			HandleStateApproachPlayer();
		}
		else if(state == States.STATE_UNAPPROACH_PLAYER)
		{
			HandleStateUnapproachPlayer();
		}
		else if(state == States.STATE_APPROACH_POWER_UP)
		{
			HandleStatePowerUp();
		}
		else if(state == States.STATE_DAZED)
			HandleStateDazed();
		else if(state == States.STATE_RUN)
			HandleStateRun();
	}
}
