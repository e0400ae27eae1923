/*
 * Draws the title-screen menu with immediate-mode GUI, one page at a time. OnGUI dispatches on
 * currentPage, and button handlers change that field, so the new page is drawn from the next GUI
 * pass. Localized labels are A_Dizgi values filled once in Start, and each is read through its s
 * member. The player and weight objects stay inactive except on the how-to-play page. Ads are
 * hidden when the menu leaves the main page and shown again when a back button returns to it. Play
 * switches to the loading page and then loads the "Game" scene.
 */
using UnityEngine;

public class A_Menu : A_UiBase 
{
	public Texture2D texMainMenu;
    public Texture2D texLoadingEng;
    public Texture2D texLoadingTr;
    public Texture2D texHowToPlay;
    public Texture2D texCreditsEng;
    public Texture2D texCreditsTr;
    public Texture2D texSupport;

    public GUIStyle gs;
    public GUIStyle gsButton;
	public GUIStyle gsLangEnglish;
	public GUIStyle gsLangTurkish;
	public GUIStyle gsLangTemp;
	public GUIStyle gsVeltatecWebsiteButton;
	public GUIStyle gsVeltatecEmailButton;
    public GUIStyle gsVeltatecFacebook;

    public A_Player player;
    public A_Weight weight;

    /// <summary>
    /// Each holds an English and a Turkish text set by InitDizgis.
    /// </summary>
    A_Dizgi dzgPlay, dzgInstructions, dzgCredits, dzgSupport, dzgQuit, dzgInstructionsText, dzgBack;

	enum Pages
	{
		PAGE_MAIN_MENU,
        PAGE_INSTRUCTIONS,
        PAGE_CREDITS,
        PAGE_SUPPORT,
        PAGE_LOADING
	};
	Pages currentPage;
    void InitDizgis()
    {
        dzgPlay.Set("PLAY", "OYNA");
        dzgInstructions.Set("HOW TO PLAY", "NASIL OYNANIR?");
        dzgCredits.Set("CREDITS", "YAPIMCILAR");
        dzgSupport.Set("SUPPORT", "DESTEK");
        dzgQuit.Set("QUIT", "ÇIKIŞ");
        dzgBack.Set("BACK", "GERİ");
        dzgInstructionsText.Set("You are carrying a fireball with you. It's your only weapon!\nDragging your finger/mouse moves you and your fireball.", "Yanınızda bir ateş topu taşıyorsunuz. Bu sizin tek silahınız!\nParmağınızı/mouse'unuzu sürükleyerek hareket edebilirsiniz.");
    }
    /// <summary>
    /// Returns true when the button is clicked or Escape is pressed, and switches to newPage. A
    /// return to the main menu also shows the ad again.
    /// </summary>
    bool DrawBackButton(Pages newPage, bool bAlsoHandleEscapeButton = true)
    {
        // Width uses the height-based scale so the button keeps its shape. At 1280x720, the width
        // is 200, the height is 80 and the font size is 40.
        float rectWidth = X(300f, true), y = Y(120);
        Rect rectButton = new Rect(X(40f), Y(950), rectWidth, y);

        gsButton.fontSize = (int)(y * 0.5f);
        if(GUI.Button(rectButton, dzgBack.s, gsButton) || (bAlsoHandleEscapeButton && IsEscapeButtonPressed()))
        {
            currentPage = newPage;
            if(newPage == Pages.PAGE_MAIN_MENU)
            {
                A_AdManager.ShowAd();
            }
            return true;
        }
        return false;
    }
    void DrawVersionInfo()
    {
        var heightButton = Y(75);
        gs.alignment = TextAnchor.LowerLeft;
        // Anchored near the bottom-left: the label's bottom sits Y(10) above the screen edge, and
        // its height equals the font size.
        Rect r = new Rect(X(190), Screen.height - heightButton - Y(10), Screen.width, heightButton);
        gs.fontSize = (int)heightButton;
        GUI.Label(r, A_GameManager.sVersion, gs);
    }
    bool DrawButton(Rect rectButton, Pages newPage, string text)
    {
        bool b = GUI.Button(rectButton, text, gsButton);
        if(b)
        {
            currentPage = newPage;
        }
        return b;
    }
    
    /// <summary>
    /// Shows the loading page first and loads the scene a moment later through StartGame, which
    /// gives OnGUI time to draw the loading texture.
    /// </summary>
    void PressStartButton()
    {
        currentPage = Pages.PAGE_LOADING;
        Invoke("StartGame", .01f);
    }
    void StartGame()
    {
        // Restores the normal time scale before the game scene is loaded.
        Time.timeScale = 1;
        Application.LoadLevel("Game");
    }

    /// <summary>
    /// Builds a fresh style for a flag. The active language's flag uses its hover image as its
    /// normal look, so it appears highlighted.
    /// </summary>
    void CopyLanguageFlagGUIStyle(GUIStyle original, out GUIStyle output, A_Language.Language lang)
    {
        bool langMatches = (A_Language.language == lang);
        output = new GUIStyle();
        output.normal.background = langMatches ? original.hover.background : original.normal.background;
        output.hover.background = original.hover.background;
    }
    void DrawLanguageFlags()
    {
        // Flag sizes and spacing scale with screen height only, so the flags keep their aspect
        // ratio.
        float width = X(220, true), height = Y(131);
        float SpaceBetween = X(20, true);
        // The English flag sits at the right edge. The Turkish flag is then moved left by one flag
        // width plus the gap.
        Rect r = new Rect(Screen.width - width - SpaceBetween, Y(926), width, height);

        bool bEnglish = A_Language.language == A_Language.Language.ENGLISH;
        CopyLanguageFlagGUIStyle(gsLangEnglish, out gsLangTemp, A_Language.Language.ENGLISH);
        if (GUI.Button(r, string.Empty, gsLangTemp))
        {
            A_Language.SetLanguage(A_Language.Language.ENGLISH);
        }

        float middle = X(30, true);
        r.x -= width + middle;
        CopyLanguageFlagGUIStyle(gsLangTurkish, out gsLangTemp, A_Language.Language.TURKISH);
        if (GUI.Button(r, string.Empty, gsLangTemp))
        {
            A_Language.SetLanguage(A_Language.Language.TURKISH);
        }
    }

    void DrawMainMenu()
	{
        Rect rectBg = ScreenBackgroundRect(true);
        GUI.DrawTexture(rectBg, texMainMenu);

        DrawVersionInfo();

		// All button sizes are scaled to 80%. At 1080p each button is about 565 by 146, with about
		// 3 of spacing.
		float fFactor = .8f;
        float width = X(706, true) * fFactor, x = X(200, true), y = Y(183) * fFactor, spaceBetweenButtons = Y(4) * fFactor;
        // Buttons form a right-aligned column and are placed one under another by adding the
        // height plus the spacing.
        Rect rectButton = new Rect(Screen.width - width - x, Y(180), width, y);
        gsButton.fontSize = (int)(y * 0.45f);

		// Play hides the ad and does not change the page through DrawButton, because
		// PressStartButton sets the loading page.
		if(GUI.Button(rectButton, dzgPlay.s, gsButton))
		{
            A_AdManager.HideAd();
			PressStartButton();
		}

		rectButton.y += y + spaceBetweenButtons;
		if(DrawButton(rectButton, Pages.PAGE_INSTRUCTIONS, dzgInstructions.s))
		{
            // The how-to-play page shows the live player and weight, so they are switched on here
            // and off again by its back button.
            player.gameObject.SetActive(true);
            weight.gameObject.SetActive(true);
            A_AdManager.HideAd();
            // An early return skips the remaining buttons and the flags for this frame once the
            // page has changed.
            return;
        }

		rectButton.y += y + spaceBetweenButtons;
		if(DrawButton(rectButton, Pages.PAGE_CREDITS, dzgCredits.s))
		{
            A_AdManager.HideAd();
            return;
        }

		rectButton.y += y + spaceBetweenButtons;
		if(DrawButton(rectButton, Pages.PAGE_SUPPORT, dzgSupport.s))
		{
            A_AdManager.HideAd();
            return;
        }
		
		rectButton.y += y + spaceBetweenButtons;
		if(GUI.Button(rectButton, dzgQuit.s, gsButton))
        {
            // The Quit button does not return here, so the language flags are still drawn in the
            // same pass.
            Application.Quit();
        }

        DrawLanguageFlags();
    }

    void DrawHowToPlay()
    {
        Rect rectBg = ScreenBackgroundRect(true);

        // The instruction text runs across the whole screen width at a height-scaled position,
        // centered.
        Rect rectText = new Rect(X(20), Y(710), Screen.width - X(20), Y(330));
        gs.fontSize = (int)X(80); gs.alignment = TextAnchor.MiddleCenter;
        GUI.Label(rectText, dzgInstructionsText.s, gs);

        // Leaving the page turns the player and weight off again, matching what Start set up.
        if (DrawBackButton(Pages.PAGE_MAIN_MENU))
        {
            player.gameObject.SetActive(false);
            weight.gameObject.SetActive(false);
        }
    }
    void DrawLoading()
    {
        Rect rectBg = ScreenBackgroundRect(true);
        GUI.DrawTexture(rectBg,IsGameEnglish() ? texLoadingEng : texLoadingTr);
    }
    void DrawCredits()
    {
        Rect rectBg = ScreenBackgroundRect(true);
        GUI.DrawTexture(rectBg, IsGameEnglish() ? texCreditsEng : texCreditsTr);
        DrawVeltatecFacebook();
        DrawBackButton(Pages.PAGE_MAIN_MENU);
    }

    /// <summary>
    /// Sets up the menu state once: main page, the preview objects hidden, localized texts filled,
    /// and an ad shown.
    /// </summary>
    void Start()
    {
        currentPage = Pages.PAGE_MAIN_MENU;
        player.gameObject.SetActive(false);
        weight.gameObject.SetActive(false);
        InitDizgis();
        A_AdManager.ShowAd();
    }

    void DrawVeltatecFacebook()
    {
        float squareWidth = Y(145), SpaceBetween = Y(10);
        // A square button in the bottom-right corner, sized by screen height and inset by Y(10).
        Rect rectButton = new Rect(Screen.width - squareWidth - SpaceBetween, Screen.height - squareWidth - SpaceBetween, squareWidth, squareWidth);
        if (GUI.Button(rectButton, string.Empty, gsVeltatecFacebook))
        {
            Application.OpenURL("https://www.facebook.com/examplestudio");
        }
    }

    void DrawSupport()
    {
        Rect rectBg = ScreenBackgroundRect(true);
        GUI.DrawTexture(rectBg, texSupport);

        // The website button is centered. Its height is a fixed fraction of its width, so it keeps
        // its proportions at any resolution.
        float w = X(1778);
        float x = (Screen.width - w)/2;
        float ySite = w * 0.0573f;
        Rect rectButton = new Rect(x, Y(600), w, ySite);
        if (GUI.Button(rectButton, string.Empty, gsVeltatecWebsiteButton))
        {
            Application.OpenURL("http://www.studio.example");
        }

        // The email button is also centered, but its width is scaled by height.
        w = X(1207, true);
        x = (Screen.width - w) / 2;
        rectButton = new Rect(x, Y(750), w, Y(67));
        if (GUI.Button(rectButton, string.Empty, gsVeltatecEmailButton))
        {
            Application.OpenURL("mailto:support@studio.example");
        }

        DrawBackButton(Pages.PAGE_MAIN_MENU);
    }
	
	void Update() 
	{
	
	}
	
	/// <summary>
	/// Only one page is drawn per GUI pass. The loading page has no buttons, so it stays until the
	/// scene loads.
	/// </summary>
	void OnGUI()
	{
		if(currentPage == Pages.PAGE_MAIN_MENU)
		{
			DrawMainMenu();
		}
        else if (currentPage == Pages.PAGE_LOADING)
		{
            DrawLoading();
        }
        else if (currentPage == Pages.PAGE_INSTRUCTIONS)
        {
            DrawHowToPlay();
        }
        else if (currentPage == Pages.PAGE_CREDITS)
        {
            DrawCredits();
        }
        else if (currentPage == Pages.PAGE_SUPPORT)
        {
            DrawSupport();
        }
	}
}
