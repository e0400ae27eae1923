using UnityEngine;


/// <summary>
/// Drives slow motion for the whole game. StartSlowingTime lowers Time.timeScale each physics step
/// down to a floor. After the requested game-time delay, it raises the scale back to normal. Music
/// pitch follows the time scale. A tint grows as time slows, on a camera image effect when
/// available or on the HUD otherwise.
/// </summary>
public class A_TimeManipulation : MonoBehaviour
{
    enum States { NORMAL, SLOW_TIME, FASTEN_TIME };
    States currentState;

    public float fTimeManipDecreaseSpeed = .5f;
    public float fTimeManipMinSpeed = .3f;
    public float fTimeManipNormalSpeed = 1;
    public float fTimeManipIncreaseSpeed = .5f;
    public A_GameManager gm;

    float fTime;

    public AudioSource asMusic;

    public ScreenOverlay cameraScreenOverlay;
    float fMaxScreenOverlayIntensity = .4f;

    public A_HUD hud;

    public void SlowTime()
    {
        // Lowers the scale by fTimeManipDecreaseSpeed per second of game time. With the defaults,
        // going from 1 to 0.3 takes 1.4 s.
        fTime -= fTimeManipDecreaseSpeed * Time.fixedDeltaTime;
        fTime = Mathf.Clamp(fTime, fTimeManipMinSpeed, fTimeManipNormalSpeed);
        Time.timeScale = fTime;
        asMusic.pitch = Time.timeScale;
        SetScreenOverlayIntensity();
    }
    public void FastenTime()
    {
        fTime += fTimeManipIncreaseSpeed * Time.fixedDeltaTime;
        fTime = Mathf.Clamp(fTime, fTimeManipMinSpeed, fTimeManipNormalSpeed);
        Time.timeScale = fTime;
        asMusic.pitch = Time.timeScale;

        // Reaching normal speed ends the effect and removes the tint.
        if (fTime >= fTimeManipNormalSpeed)
        {                
            currentState = States.NORMAL;
        }

        if (currentState == States.NORMAL)
        {
            if (gm.AreImageEffectsUsable())
                cameraScreenOverlay.enabled = false;
            else
                hud.ChangeFrozenTimeScreenIntensity(0);
        }
        else
        {
            SetScreenOverlayIntensity();
        }
    }
    public void SetScreenOverlayIntensity()
    {
        // Maps speed to 0–1 from normal to minimum. At fTime 0.65 with the defaults, a is 0.5,
        // giving intensity 0.2.
        float a = Mathf.InverseLerp(fTimeManipNormalSpeed, fTimeManipMinSpeed, fTime);

        if (gm.AreImageEffectsUsable())
            cameraScreenOverlay.intensity = fMaxScreenOverlayIntensity * a;
        else
            hud.ChangeFrozenTimeScreenIntensity(fMaxScreenOverlayIntensity * a);
    }

    public void StartSlowingTime(float fInGameSecondsForStayingSlowMo)
    {
        currentState = States.SLOW_TIME;
        // Invoke runs on scaled time, so the slow stretch lasts the given in-game seconds.
        Invoke("StartFasteningTime", fInGameSecondsForStayingSlowMo);
        if (gm.AreImageEffectsUsable())
            cameraScreenOverlay.enabled = true;

        SetScreenOverlayIntensity();
    }
    void StartFasteningTime()
    {
        currentState = States.FASTEN_TIME;
    }
    void Start()
    {
        // Starts from the current scale, so SlowTime decreases from there.
        fTime = Time.timeScale;
        cameraScreenOverlay.enabled = gm.AreImageEffectsUsable();
    }   
    void FixedUpdate()
    {
        if (gm.IsGamePaused())
            return;
        // NORMAL does nothing, and no time change happens while paused.
        switch (currentState)
        {
            case States.SLOW_TIME:
                SlowTime();
                break;
            case States.FASTEN_TIME:
                FastenTime();
                break;
        }
    }
}
