/*
 * At Start it caches the camera's visible area in world units, as a rect from the viewport's
 * bottom-left corner to its top-right corner. Shake requests are passed on to a CameraShake
 * component.
 */
using UnityEngine;

public class A_Camera : MonoBehaviour
{
	public Rect rectPixelRect;

	public CameraShake cameraShake;

	// Use this for initialization
	void Start ()
	{
		rectPixelRect = new Rect();
		Vector3 leftBottom = camera.ViewportToWorldPoint (new Vector3 (0, 0, 0));
		Vector3 rightTop = camera.ViewportToWorldPoint (new Vector3 (1, 1, 0));
		rectPixelRect.x = leftBottom.x;
		rectPixelRect.width = rightTop.x - rectPixelRect.x;
		rectPixelRect.y = leftBottom.y;
		rectPixelRect.height = rightTop.y - rectPixelRect.y;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void Shake(bool bIsBombard)
	{
		cameraShake.Shake (bIsBombard);
	}

	public Rect CameraPixelRect()
	{
		return rectPixelRect;
	}
}
