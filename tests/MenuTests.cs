/*
 * Drives the main menu scene through clicks, drags and key presses, and checks what is drawn,
 * printed and switched on after each. The button constants are screen pixels with a top-left
 * origin: the five menu buttons share x 1437 and sit 150 pixels apart, and the back button is at
 * the lower left. Each test starts from a freshly loaded menu in English.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	public MenuTests() : base("Menu") { }

	const string sPlay = "click 1437 250", sHowToPlay = "click 1437 400", sCredits = "click 1437 550";
	const string sSupport = "click 1437 700", sQuit = "click 1437 850", sBack = "click 190 1010";

	[Fact]
	public void MainMenuShowsBackgroundVersionAndItsFiveButtons()
	{
		Assert.Contains("texture texMainMenu", Drawn);
		Assert.Contains("label \"v1.0\"", Drawn);
		// Only buttons with text are kept, since image-only buttons have an empty label; splitting
		// `button "PLAY"` on quotes gives "button ", "PLAY" and "", and index 1 is the label.
		string[] buttons = GUI.screen.Where(s => s.StartsWith("button \"") && !s.StartsWith("button \"\"")).Select(s => s.Split('"')[1]).ToArray();
		Assert.Equal(new[] { "PLAY", "HOW TO PLAY", "CREDITS", "SUPPORT", "QUIT" }, buttons);
	}

	[Fact]
	public void FlagsSwitchTheLanguageWhichIsKeptForTheNextStart()
	{
		Do("click 1540 990", "wait 0.1");
		Assert.Contains("\"OYNA\"", Drawn);
		Assert.Contains("\"DESTEK\"", Drawn);
		Assert.Contains("[gsLangTurkishHover]", Drawn);
		// The flags lie below the buttons: a click on one is no click on QUIT.
		Assert.False(Application.hasQuit);

		// The language is reset to English before reloading, so the Turkish labels that follow can
		// only come from the saved preference.
		A_Language.language = A_Language.Language.ENGLISH;
		Load("Menu");
		Do("wait 0.1");
		Assert.Contains("PlayerPrefs language is TURKISH", Printed);
		Assert.Contains("\"ÇIKIŞ\"", Drawn);

		// This click is on the other flag, which switches back to English.
		Do("click 1790 990", "wait 0.1");
		Assert.Contains("\"PLAY\"", Drawn);
	}

	[Fact]
	public void HowToPlayShowsTheDemoPlayerWhichFollowsADragUntilEscape()
	{
		A_Player player = Find<A_Player>();
		Assert.False(player.gameObject.activeSelf);
		Do(sHowToPlay, "wait 0.1");
		Assert.Contains("It's your only weapon!", Drawn);
		Assert.True(player.gameObject.activeSelf && player.weight.gameObject.activeSelf);

		Vector3 vStart = player.transform.position;
		// The drag goes 60 pixels right and 60 pixels down; at 60 pixels per world unit, with
		// screen y growing downward, that is +1 in x and −1 in y.
		Do("press 200 300", "move 260 300", "move 260 360", "release");
		Assert.Equal(vStart + new Vector3(1, -1, 0), player.transform.position);

		Do("key Escape", "wait 0.1");
		Assert.Contains("texture texMainMenu", Drawn);
		Assert.False(player.gameObject.activeSelf || player.weight.gameObject.activeSelf);
	}

	[Fact]
	public void CreditsShowThePictureOfTheLanguageAndOpenFacebook()
	{
		Do(sCredits, "wait 0.1");
		Assert.Contains("texture texCreditsEng", Drawn);
		Do("click 1837 997");
		Assert.Contains("Open https://www.facebook.com/examplestudio", Printed);
		Do(sBack, "wait 0.1");
		Assert.Contains("texture texMainMenu", Drawn);
	}

	[Fact]
	public void SupportOpensTheWebsiteAndTheEmailAddress()
	{
		Do(sSupport, "wait 0.1");
		Assert.Contains("texture texSupport", Drawn);
		Do("click 960 650", "click 960 780");
		Assert.Contains("Open http://www.studio.example", Printed);
		Assert.Contains("Open mailto:support@studio.example", Printed);
		Do(sBack, "wait 0.1");
		Assert.Contains("button \"SUPPORT\"", Drawn);
	}

	[Fact]
	public void PlayShowsTheLoadingPageThenLoadsTheGame()
	{
		// The loading page is drawn once, in the frame before the scene is replaced.
		Do(sPlay, "wait 0.02");
		// The short wait leaves time for the loading page to be drawn and for the game scene to be
		// loaded in the same step.
		Assert.Contains("texture texLoadingEng", Drawn);
		Assert.Contains("Loaded level Game", Printed);
		Assert.NotNull(Find<A_GameManager>());
	}

	[Fact]
	public void QuitEndsTheRun()
	{
		Do(sQuit);
		Assert.True(Application.hasQuit);
	}
}
