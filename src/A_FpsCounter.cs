/*
 * Shows the frame rate in red at the bottom-left of the screen, refreshed every 0.2 s.
 */
using UnityEngine;

public class A_FpsCounter : A_UiBase
{
	private float updateInterval = 0.2f;
	
	private GUIStyle gs;

	private string text;

	private float fWidth;
	private float fHeight;

	
	private void Start()
	{
		fWidth = Screen.width * 0.1f;
		fHeight = Screen.height * 0.05f;

		gs = new GUIStyle();
		gs.normal.textColor = Color.red;
		gs.fontSize = (int)fHeight;
		
		timeleft = updateInterval;
		text = " ";
	}

	void OnGUI()
	{

		GUI.contentColor = Color.red;
		GUI.Label(new Rect(0, Screen.height - fHeight, Screen.width, fHeight), text, gs);
		GUI.contentColor = Color.white;
	}


	private float accum = 0;
	private int frames = 0;
	private float timeleft = 0;

	private void Update()
	{
		timeleft -= Time.deltaTime;
		// This averages per-frame rates over the interval: 12 frames of 1/60 s each with timeScale
		// 1 give 60, which is truncated for display.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if(timeleft <= 0.0)
		{
			float fps = accum / frames;

			text = ((int)fps).ToString();
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
