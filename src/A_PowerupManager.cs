using UnityEngine;

/// <summary>
/// Spawns at most one powerup at a time from the powerUps array. A repeating timer rolls a chance
/// every fCreationDelay seconds. While a pickup is still out, it checks again every 5 seconds. The
/// active pickup calls ReportDestroyedPowerup when it goes, which clears the flag and plays a sound
/// based on who took it.
/// </summary>
public class A_PowerupManager : MonoBehaviour 
{
    public enum WhoPickedPowerup { PLAYER, NEMESIS, GROUND, NOBODY };
    public A_Powerup[] powerUps;
    bool bIsTherePowerUpOnScreen;
    public A_GameManager gm;

    public float fCreationDelay = 30;
    public int iPowerupCreationProbability;

    int currentPowerUpOnScreen;

    public AudioClip acPickedByPlayer, acPickedByNemesis, acBroken;

    public bool bIsKeyboardDebugActive;

    public bool IsTherePowerUpOnScreen()
    {
        return bIsTherePowerUpOnScreen;
    }
    /// <summary>
    /// Returns the last created pickup even after it is gone, so it has meaning only while
    /// IsTherePowerUpOnScreen is true.
    /// </summary>
    public Vector3 PositionOfCurrentPowerUp()
    {
        return powerUps[currentPowerUpOnScreen].transform.position;
    }
    public Vector3 VelocityOfCurrentPowerUp()
    {
        return powerUps[currentPowerUpOnScreen].rigidbody2D.velocity;
    }

	void Start () 
    {
        // The first roll happens fCreationDelay seconds after the scene starts, which is 30 s by
        // default.
        Invoke("DecideCreatingPowerUp", fCreationDelay);
	}
    void CreatePowerup(int powerupID)
    {
        bIsTherePowerUpOnScreen = true;
        Rect r = gm.a_camera.CameraPixelRect();
        Vector3 pos = new Vector3();
        // The spawn point is a random x in the right half of the camera rect, at its top edge.
        pos.x = Random.Range(r.center.x, r.xMax);

        pos.y = r.yMax;

        currentPowerUpOnScreen = powerupID;
        powerUps[currentPowerUpOnScreen].MakeReady(pos);

    }
    void DecideCreatingPowerUp()
    {
        if(bIsTherePowerUpOnScreen)
        {
            // Waits for the current pickup to be cleared, retrying every 5 s instead of the full
            // delay.
            Invoke("DecideCreatingPowerUp", 5);
            return;
        }

        // Unity's int Random.Range excludes the upper bound, so r is 0–99. A probability of 40
        // spawns on 40 of the 100 values. Values of 0 or less never spawn, and values of 100 or
        // more always spawn.
        int r = Random.Range(0, 100);
        if(r < iPowerupCreationProbability)
        {
            print("r is " + r + ", so we will create powerup");
            int powerupID = Random.Range(0, powerUps.Length);
            CreatePowerup(powerupID);

        }   
        else
        {
            print("r is " + r + ", so we WON't create powerup");
        }
        // Rescheduled after every roll, whether or not a pickup spawned.
        Invoke("DecideCreatingPowerUp", fCreationDelay);
    }
    void PlaySoundByWhoPickedPowerup(WhoPickedPowerup whoPickedUp)
    {
        // NOBODY, meaning the pickup left the screen, plays no sound.
        switch (whoPickedUp)
        {
            case WhoPickedPowerup.PLAYER:
                audio.clip = acPickedByPlayer;
                audio.Play();
                break;
            case WhoPickedPowerup.NEMESIS:
                audio.clip = acPickedByNemesis;
                audio.Play();
                break;
            case WhoPickedPowerup.GROUND:
                audio.clip = acBroken;
                audio.Play();
                break;
        }
    }
    public void ReportDestroyedPowerup(WhoPickedPowerup whoPickedUp)
    {
        bIsTherePowerUpOnScreen = false;
        PlaySoundByWhoPickedPowerup(whoPickedUp);
    }
    void Update() 
    {
        if (bIsKeyboardDebugActive)
        {
            // Keys 1–4 spawn array entries 0–3 directly, skipping the chance roll and the
            // one-at-a-time check.
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                CreatePowerup(0);
            }
            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                CreatePowerup(1);
            }
            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                CreatePowerup(2);
            }
            if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                CreatePowerup(3);
            }
        }
    }
}
