using UnityEngine;

public class A_HUD : A_UiBase
{
	public A_GameManager gm;
	public Texture2D texFrozenTime;
	public GUIStyle gs;

	private float fFrozenTimeScreenIntensity;

	A_Dizgi dzgScore, dzgHealth, dzgPaused, dzgGameOver;

	/// <summary>
	/// Each pair is English then Turkish; callers read the active one through s.
	/// </summary>
	void InitDizgis()
	{
		dzgScore.Set("SCORE: ", "SKOR: ");
		dzgHealth.Set("HEALTH: ", "CAN: ");
		dzgPaused.Set("PAUSED", "DURAKLATILDI");
		dzgGameOver.Set("GAME OVER", "OYUN BİTTİ");
	}

	void Start()
	{
		InitDizgis();
	}

	/// <summary>
	/// The slow-time tint, used when the camera's image effect is not.
	/// </summary>
	public void ChangeFrozenTimeScreenIntensity(float fIntensity)
	{
		fFrozenTimeScreenIntensity = fIntensity;
	}

	void OnGUI()
	{
		if (fFrozenTimeScreenIntensity > 0)
		{
			GUI.color = new Color(1, 1, 1, fFrozenTimeScreenIntensity);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texFrozenTime);
			GUI.color = Color.white;
		}

		float fHeight = Y(80);
		gs.fontSize = (int)(fHeight * 0.8f);
		gs.alignment = TextAnchor.UpperLeft;
		GUI.Label(new Rect(X(40), Y(20), X(800), fHeight), dzgScore.s + gm.iScore, gs);
		GUI.Label(new Rect(X(40), Y(20) + fHeight, X(800), fHeight), dzgHealth.s + gm.player.health, gs);

		gs.alignment = TextAnchor.MiddleCenter;
		if (gm.IsGameOver())
			GUI.Label(new Rect(0, Y(440), Screen.width, Y(200)), dzgGameOver.s, gs);
		else if (gm.IsGamePaused())
			GUI.Label(new Rect(0, Y(440), Screen.width, Y(200)), dzgPaused.s, gs);
	}
}
