using UnityEngine;

/// <summary>
/// Pulses the object's scale between fMinScale and fMaxScale while shining. Once stopped, it
/// shrinks steadily to fMinScale and then deactivates.
/// </summary>
public class A_Shining : MonoBehaviour
{
    public float fMinScale, fMaxScale;
    public float fTimeCofactor;

    float fWaveLength, fCurrentScale, fPhase;
    public bool bDisabledInMobile;

    bool bIsShining = true;
    float fFadeoffSpeed = 0.2f;

    public void StopShining()
    {
        bIsShining = false;
    }
    public void StartShining()
    {
        bIsShining = true;
        fPhase = Random.Range(0, Mathf.PI);
    }
    void Shine()
    {
        // Sine plus 1 spans 0–2, times the half-range, so the scale runs from min to max. Real
        // time keeps the pulse steady during slow motion.
        fCurrentScale = fMinScale + fWaveLength * (Mathf.Sin(fPhase + Time.realtimeSinceStartup * fTimeCofactor) + 1);
        transform.localScale = new Vector3(fCurrentScale, fCurrentScale, 0);
    }
    void FadeOut()
    {
        if(fCurrentScale <= fMinScale)
        {
            gameObject.SetActive(false);
            return;
        }
        // Shrinks by 0.2 of the half-range per second. With min 1 and max 3, a fade from full size
        // takes 10 s.
        fCurrentScale -= Time.fixedDeltaTime * fFadeoffSpeed * fWaveLength;
        transform.localScale = new Vector3(fCurrentScale, fCurrentScale, 0);
    }
    void Start()
    {
        fWaveLength = (fMaxScale - fMinScale) / 2;
    }
    void FixedUpdate()
    {
        if (bIsShining)
            Shine();
        else
            FadeOut();
    }
}
