/*
 * Shakes the camera with random offsets around the local position saved in OnEnable. Shake picks
 * the amplitude and restarts the timer. Update subtracts deltaTime times decreaseFactor until the
 * timer reaches zero, then restores the saved position.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Transform camTransform;

    // How long the object should shake for.
	public float shake			= 0f;
	public float initShake		= 0f;

	float shakeAmount;
	public float shakeHitAmount	= 0.7f;
	public float shakeBombAmount= 1.7f;
    public float decreaseFactor	= 1.0f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }

		shakeAmount = shakeHitAmount;
    }

    void OnEnable()
    {
        // The rest position is captured here, so moving the camera elsewhere while enabled gets
        // overwritten by the next Update.
        originalPos = camTransform.localPosition;
    }

	public void Shake( bool bIsBombard )
	{
		if( bIsBombard )
		{	
			shakeAmount	= shakeBombAmount;
		}
		else
		{
			shakeAmount = shakeHitAmount;
		}
		
		// The timer restarts from initShake, so with its default of 0 the camera does not shake.
		shake		= initShake;
    }

	void Update()
	{
        if (shake > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;
            camTransform.localPosition = originalPos;
        }
	}
}
