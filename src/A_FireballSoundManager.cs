/*
 * Shapes the swinging and idle sounds from the weight's speed, which is passed in once per step.
 * The swinging sound fades and rises in pitch with speed, and the idle sound mirrors it; while
 * silenced, both fade out in FixedUpdate instead.
 */
using UnityEngine;

public class A_FireballSoundManager : MonoBehaviour
{
	private float fMaxWeightSpeed = 125;
	private float fMinWeightSpeed = 10;

	public AudioSource asSwinging;
	public AudioSource asIdle;

	private float fVolumeDecreasePerSecond = 1.5f;
	private float fVolumeIncreasePerSecond = 0.7f;

	public bool bIsSilent;

	private bool bUseIdleSound = true;

	private void Start()
	{
		bIsSilent = false;
	}

	public void Mute()
	{
		asSwinging.mute = true;
	}

	public void UnMute()
	{
		asSwinging.mute = false;
	}

	public void Silence()
	{
		bIsSilent = true;
	}

	public void UnSilence()
	{
		bIsSilent = false;
	}

	public void ChangePitchByWeightSpeed(float fWeightSpeed, float fDeltaTime)
	{
		if(bIsSilent)
			return;
		
		float fVolume = asSwinging.volume;

		// Below speed 10 the volume falls 1.5 per second, otherwise it rises 0.7 per second. Pitch
		// runs from 1 at speed 10 to 2 at 125, so 67.5 gives 1.5.
		if(fWeightSpeed < fMinWeightSpeed)
			fVolume -= fVolumeDecreasePerSecond * fDeltaTime;
		else
			fVolume += fVolumeIncreasePerSecond * fDeltaTime;
		
		asSwinging.volume = Mathf.Clamp(fVolume, 0, 1);

		asSwinging.pitch = 1 + 1* Mathf.InverseLerp(fMinWeightSpeed, fMaxWeightSpeed, fWeightSpeed);
		asSwinging.pitch = Mathf.Clamp(asSwinging.pitch, 1, 3);
		
		if(bUseIdleSound)
		{
			// The idle volume is 1 when the swing sound is silent and 0.3 when it is at full
			// volume.
			asIdle.volume = 1 - asSwinging.volume * 0.7f;
			asIdle.pitch = asSwinging.pitch;
		}
	}

	private void FadeSoundOff(float fDeltaTime)
	{
		asSwinging.volume -= fVolumeDecreasePerSecond * fDeltaTime;
		asSwinging.volume = Mathf.Clamp(asSwinging.volume, 0, 1);

		if(bUseIdleSound)
		{
			asIdle.volume -= fVolumeDecreasePerSecond * fDeltaTime;
			asIdle.volume = Mathf.Clamp(asIdle.volume, 0, 1);
		}
	}

	private void FixedUpdate()
	{
		if(bIsSilent)
			FadeSoundOff(Time.fixedDeltaTime);
	}
}
