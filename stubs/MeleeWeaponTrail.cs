// Stand-in for the outside sword-trail script that the player carries: nothing is drawn, it only
// keeps whether it still emits.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
	public bool bIsEmitting = true;

	public void LanrevelStopEmit()
	{
		bIsEmitting = false;
	}
}
