/*
 * Base class for falling pickups shared by all powerup kinds. A_PowerupManager activates one
 * through MakeReady. The pickup then drifts and spins until it hits the player, the nemesis or the
 * ground, or leaves the camera rect. Every exit goes through GetDisabled, which informs the
 * manager and deactivates the object for reuse. Subclasses only supply the two effect methods.
 */
using UnityEngine;

public abstract class A_Powerup : MonoBehaviour
{
    public A_PowerupManager manager;
    public abstract void ShowEffectOnPlayer();
    public abstract void ShowEffectOnNemesis();


    protected string sPlayerName = "Player";
    protected string sGroundName = "Ground";
    protected string sNemesisName = "Nemesis";

    
	void Start ()
    {
	
	}
    /// <summary>
    /// Reporting first clears the manager's on-screen flag and plays the sound. The velocity is
    /// reset so the pooled object starts clean when it is reused.
    /// </summary>
    void GetDisabled(A_PowerupManager.WhoPickedPowerup whoPickedUp)
    {
        manager.ReportDestroyedPowerup(whoPickedUp);
        rigidbody2D.velocity = Vector3.zero;
        gameObject.SetActive(false);
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        // Contacts are told apart by GameObject name. Collisions with any other object are
        // ignored.
        if(col.gameObject.name == sPlayerName)
        {
            // A dead player still consumes the pickup but gets no effect.
            if(manager.gm.player.IsAlive())
                ShowEffectOnPlayer();
            GetDisabled(A_PowerupManager.WhoPickedPowerup.PLAYER);
        }
        else if (col.gameObject.name == sNemesisName)
        {
            ShowEffectOnNemesis();
            GetDisabled(A_PowerupManager.WhoPickedPowerup.NEMESIS);
        }
        else if (col.gameObject.name == sGroundName)
        {
            GetDisabled(A_PowerupManager.WhoPickedPowerup.GROUND);
        }
    }
    /// <summary>
    /// Places the pickup with a random tilt of ±10°. It spins at 20°/s and drifts left at 3
    /// units/s.
    /// </summary>
    public void MakeReady(Vector3 pos)
    {
        transform.position = pos;
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(-10f, 10f));
        gameObject.SetActive(true);
        rigidbody2D.angularVelocity = 20;
        rigidbody2D.velocity = new Vector2(-3, 0);
    }
    void ExplodeIfOffscreen()
    {
        Rect r = manager.gm.a_camera.CameraPixelRect();
        // A 5-unit margin lets the sprite leave fully past the left or right edge. Falling below
        // the bottom disables it at once.
        float frontTipToSpriteOrigin = 5;

        if (transform.position.x + frontTipToSpriteOrigin < r.xMin)
        {
            GetDisabled(A_PowerupManager.WhoPickedPowerup.NOBODY);
        }
        if (transform.position.x - frontTipToSpriteOrigin > r.xMax)
        {
            GetDisabled(A_PowerupManager.WhoPickedPowerup.NOBODY);
        }
        if (transform.position.y < r.yMin)
        {
            GetDisabled(A_PowerupManager.WhoPickedPowerup.NOBODY);
        }
    }
    void FixedUpdate()
    {
        ExplodeIfOffscreen();
    }
}
