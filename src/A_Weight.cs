/*
 * Swings a weight on a virtual chain around an anchor Transform, limiting its distance from the
 * anchor, aiming it at the anchor and applying collision damage through the game manager. Activate
 * enables physics and particles, and Deactivate hides the object. FixedUpdate does nothing while
 * bIsActive is false. Otherwise it updates the weight's speed and then applies the tether force.
 * Update re-aims the weight and chain every frame.
 */
using UnityEngine;

public class A_Weight : A_BaseFlyingObject
{
	public float fDistance = 5f;
	public float fForceCofactor = 0.5f;
	public Transform anchorPoint;
	public A_GameManager gm;
	
	public bool bDoesBelongToPlayer;
	public ParticleSystem particle;
	public bool bIsActive		= false;
	public A_FireballSoundManager soundManager;
	public LineRenderer lineRenderer;
	public A_Chain chain;

	bool bIsTied				= false;
	bool bIsAbleToDamagePlayer	= true;

	public void BreakConnection()
	{
		collider2D.enabled	= false;
		particle		.Stop();
		chain			.Disable();
		bIsActive			= false;
		soundManager		.Silence();
	}

	void Start()
	{
		vLanrevelSpeed	= new Vector2(0, 0);
		vPrevPos	= new Vector2(0, 0);

		if( bIsActive )
		{
			Activate();
		}
		else
		{
			Deactivate();
		}
	}

	public void Activate()
	{
		collider2D	.enabled = true;
		rigidbody2D	.isKinematic = false;
		particle	.gameObject.SetActive( true );
		particle	.Play();
		bIsActive	= true;
		bIsTied		= true;
	}

	public void Deactivate()
	{
		rigidbody2D		.isKinematic	= true;
		particle		.gameObject.SetActive( false );
		bIsActive		= false;
		gameObject		.SetActive( false );
		bIsTied			= false;
	}

	void RigidBodyFixedUpdate()
	{
		// Spring
		Vector3 vWeightPositionChangeDuringLastRigidBodySolver = rigidbody2D.velocity * Time.fixedDeltaTime;
		Vector3 vNewPosition = transform.position + vWeightPositionChangeDuringLastRigidBodySolver - anchorPoint.transform.position;
		Vector3 vClampedPosition = Vector3.ClampMagnitude( vNewPosition, fDistance );

		// Displacement from the current offset to the clamped offset. Example: fDistance 5,
		// current offset 5.5 on x, step 0.5, so new offset 6, clamped 5, correction -0.5.
		Vector3 vCorrectionSpeed = vClampedPosition - transform.position + anchorPoint.transform.position;

		if( vNewPosition.magnitude > fDistance )
		{
			// In the example, step minus correction is 1.0. Dividing that overshoot by dt squared
			// gives the acceleration that would cancel it, and fForceCofactor applies only part of
			// it.
			Vector3 vForce = -rigidbody2D.mass * ( vWeightPositionChangeDuringLastRigidBodySolver - vCorrectionSpeed ) / ( Time.fixedDeltaTime * Time.fixedDeltaTime ) * fForceCofactor;

			rigidbody2D	.AddForce( vForce );
		}
	}
	
	void FixedUpdate()
	{
		if( !bIsActive )
		{
			return;
		}

		if( !bIsTied )
		{
			print( gameObject.name );
		}
		UpdateLanrevelSpeedFixedUpdate();
		RigidBodyFixedUpdate();


		if( bDoesBelongToPlayer ) 
		{
			soundManager	.ChangePitchByWeightSpeed( rigidbody2D.velocity.magnitude, Time.fixedDeltaTime );
		}
	}

	void UpdateChain()
	{
		Vector3 diff    = anchorPoint.transform.position - transform.position;
		// Subtracting 90 degrees turns the weight's local up axis toward the anchor.
		float  rotation = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg - 90;
		
		transform.rotation = Quaternion.Euler( 0, 0, rotation );

		if( chain.gameObject.activeSelf )
		{
			chain			.Reshape( diff, rotation );
		}
	}

	void Update()
	{
		UpdateChain();
	}


	void SetAbleToDamagePlayer()
	{
		bIsAbleToDamagePlayer = true;
	}

	void OnCollisionEnter2D( Collision2D col )
	{
		Vector3 vOtherSpeed = new Vector3( 0.0f, 0.0f, 0.0f );
		// Objects without A_BaseFlyingObject are hit with this weight's own speed; flying objects
		// use the relative speed.
		A_BaseFlyingObject script_flyingobject = col.gameObject.GetComponent( "A_BaseFlyingObject" ) as A_BaseFlyingObject;
		if( script_flyingobject == null )
		{
			vOtherSpeed = vLanrevelSpeed;
		}
		else
		{
			vOtherSpeed = RelativeSpeedBetweenFlyingObject( script_flyingobject );
		}

		// Damage Player
		if( col.gameObject.name == sPlayerName && !bDoesBelongToPlayer && bIsAbleToDamagePlayer )
		{
			gm.DamagePlayer( vOtherSpeed * 0.5f );
			// Invoke re-enables damage after one second, so a weight resting against the player
			// doesn't deal damage every contact.
			bIsAbleToDamagePlayer = false;
			Invoke( "SetAbleToDamagePlayer", 1.0f );
		}

		// Damage Nemesis & Colossus
		if( bDoesBelongToPlayer )
		{
			if( col.gameObject.name == sNemesisName )
			{
				gm.DamageNemesis( vOtherSpeed * 0.5f, true );
			}
			else if( col.gameObject.name == sColossusName )
			{
				gm.DamageColossus( vOtherSpeed * 0.5f, col.contacts[0].point, true );
			}
		}
		// Change rotation direction after relfection
		else
		{
			// Any collision of a non-player weight reverses the nemesis's swing direction.
			gm.nemesis.bIsWeightClockwise = !gm.nemesis.bIsWeightClockwise;
		}
	}
}
