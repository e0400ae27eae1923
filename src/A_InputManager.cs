using UnityEngine;

public class A_InputManager : MonoBehaviour
{
	private Vector3 vPrevFingerPos;

	/// <summary>
	/// How far the mouse (or finger) moved in the world since the previous call; zero in the frame
	/// in which the button goes down, so a new drag never jumps.
	/// </summary>
	public Vector3 FingerMovementDifference()
	{
		Vector3 vFingerPos = A_Common.WorldPosOfMouse();
		if (Input.GetMouseButtonDown(0))
			vPrevFingerPos = vFingerPos;

		Vector3 vDifference = vFingerPos - vPrevFingerPos;
		vPrevFingerPos = vFingerPos;
		return vDifference;
	}

	/// <summary>
	/// A phone's back key arrives as Escape.
	/// </summary>
	public static bool IsEscapeButtonPressed()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}
}
