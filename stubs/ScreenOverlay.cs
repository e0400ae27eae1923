// Stand-in for the outside camera image effect that tints the screen: nothing is drawn, it only
// keeps its intensity.
using UnityEngine;

public class ScreenOverlay : MonoBehaviour
{
	public float intensity;
}
