/*
 * Controls the player character: it follows dragged input inside the camera view, and it sways
 * while the input is still. The player faces the nemesis or the colossus while those are active.
 * Damage briefly hands the body to physics as knockback. When health reaches zero, Die switches
 * the body to free physics and tells the game manager, the nemesis and the weight. Update does
 * nothing while the game is paused.
 */
using UnityEngine;

public class A_Player : A_BaseFlyingObject 
{
	public float fKinematicSpeed;
	public float fForce;
	public A_GameManager gm;
	public A_InputManager inputManager;
    public A_Weight weight;
    public A_Shining shining;
    public A_Camera a_camera;
    public MeleeWeaponTrail trail;
    public A_EnemyCopter nemesis;
    public A_EnemyColossus colossus;

    /// <summary>
    /// Health starts at this value in Start and is capped at it by IncreaseHealth.
    /// </summary>
    int initialHealth = 100;
    public int health;
    bool bIsAlive = true;

    public Sprite spriteDeadLeft, spriteDeadRight;

    /// <summary>
    /// The knockback lasts 0.05 s before the body becomes kinematic again.
    /// </summary>
    float fTimeToStayDazed = .05f;

    public bool bIsInvincible;
    public AudioSource asHit;

    public float fHangedRotationMaxAngle = 10;
    public float fHangedRotationTimeFactor = 5;

	void Start ()
    {
        health = initialHealth;
	}
    void ShakeCamera(bool bIsBombard)
    {
        a_camera.Shake(bIsBombard);
    }
    /// <summary>
    /// Keeps a margin of 1 unit on the left and right and 1 unit below the top. It allows y down to
    /// 2 rather than to the rect's bottom.
    /// </summary>
    Vector3 ClampPositionInsideCamView(Vector3 desiredPos)
    {
        Rect rectCamView = a_camera.CameraPixelRect();
        float frontToSpritePos = 1;
        Vector3 output = desiredPos;
        output.x = Mathf.Clamp(output.x, rectCamView.xMin + frontToSpritePos, rectCamView.xMax - frontToSpritePos);
        output.y = Mathf.Clamp(output.y, frontToSpritePos * 2, rectCamView.yMax - frontToSpritePos);

        return output;
    }
    /// <summary>
    /// The target angle changes only while there is no movement. The body then swings up to
    /// ±fHangedRotationMaxAngle along a sine, with a period of 2π/fHangedRotationTimeFactor, which
    /// is about 1.26 s with the defaults.
    /// </summary>
    void ChangeHangedRotation(Vector3 vDeltaMovement)
    {
        Quaternion q = transform.rotation;
        float z = q.eulerAngles.z;

        if (vDeltaMovement == Vector3.zero)
        {
            z = fHangedRotationMaxAngle * Mathf.Sin(Time.time * fHangedRotationTimeFactor);
        }
        else
        {
 
        }

        Quaternion desiredQuaternion = Quaternion.Euler(0, 0, z);
        // Turns at most 1 degree per call toward the target. When the player moves, the target is
        // the current angle, so the rotation holds.
        transform.rotation = Quaternion.RotateTowards(q, desiredQuaternion, 1);
    }

    void Daze(Vector3 vDamage)
    {
        // A non-kinematic body lets the damage vector act as velocity. UnDaze restores kinematic
        // control only if the player survived.
        rigidbody2D.isKinematic = false;
        rigidbody2D.velocity = vDamage;
        Invoke("UnDaze", fTimeToStayDazed);
    }
    void UnDaze()
    {
        if(health > 0)
            rigidbody2D.isKinematic = true;
    }
    /// <summary>
    /// Ignored after death or while invincible. Damage equals the vector's length truncated to an
    /// int, so a (3,4) hit costs 5 health.
    /// </summary>
    public void TakeDamage(Vector3 vDamage)
    {
        if (health <= 0)
            return;
        if (bIsInvincible)
            return;

        health -= (int)vDamage.magnitude;
        Daze(vDamage);
        asHit.Play();
        ShakeCamera(false);

        // Health is floored at 0 before Die runs.
        if (health <= 0)
        {
            health = 0;
            Die(vDamage);
        }
    }
    /// <summary>
    /// Ignored once dead. For example, at 90 health a +25 gives 100, not 115.
    /// </summary>
    public void IncreaseHealth(int inc)
    {
        if (!bIsAlive)
            return;
        health += inc;
        if (health > initialHealth)
            health = initialHealth;
    }
    void Die(Vector3 vDamage)
    {
        // The bIsAlive guard makes a second call do nothing.
        if (!bIsAlive)
            return;
        bIsAlive = false;
        rigidbody2D.isKinematic = false;
        // Death frees the rotation and lets the body fly off with the damage velocity.
        rigidbody2D.fixedAngle = false;
        rigidbody2D.velocity = vDamage;
        shining.StopShining();
        spriteRenderer.sprite = bIsTurnedLeft ? spriteDeadLeft : spriteDeadRight;
        trail.LanrevelStopEmit();
        gm.ReportPlayerDeath();
        nemesis.DontChasePlayer();
        weight.BreakConnection();
    }
    public bool IsAlive()
    {
        return bIsAlive;
    }

    /// <summary>
    /// Moves only while the primary mouse button or touch is held. It returns the raw input delta,
    /// not the clamped displacement, for the sway logic.
    /// </summary>
    Vector3 MoveByMouse()
    {
        if (Input.GetMouseButton(0))
        {
            Vector3 delta = inputManager.FingerMovementDifference();
            Vector3 newPosition = transform.position + delta;

            newPosition = ClampPositionInsideCamView(newPosition);
            transform.position = newPosition;

            return delta;
        }
        return Vector3.zero;
    }
    void Update()
    {
        if (gm != null && gm.IsGamePaused())
            return;
        if (bIsAlive)
        {
            Vector3 delta = MoveByMouse();
            ChangeHangedRotation(delta);

            // Facing priority: an activated nemesis, then a living colossus, otherwise face right.
            if (nemesis != null)
            {
                if (nemesis.IsActivated())
                {
                    ChangeDirection(nemesis.transform.position);
                }
                else if (colossus.IsAlive())
                {
                    ChangeDirection(colossus.transform.position);
                }
                else if (bIsTurnedLeft)
                    TurnRight();
            }
        }
        // Runs whether or not the player is alive, but not while paused.
        UpdateLanrevelSpeedNormalUpdate(Time.deltaTime);
    }
    void OnCollisionStay2D(Collision2D col)
    {
        // Matching by collider name, this deals 5 damage on every physics step that the contact
        // lasts.
        if(col.collider.name == sColossusName)
        {
            TakeDamage(Vector3.left * 5);
        }
    }
}
