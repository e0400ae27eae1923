using UnityEngine;

/// <summary>
/// Base for GUI scripts. It maps layout numbers designed for 1920x1080 onto the actual screen.
/// </summary>
public class A_UiBase : MonoBehaviour
{
    protected const float DEFAULT_WIDTH = 1920;
    protected const float DEFAULT_HEIGHT = 1080;

    /// <summary>
    /// The width is scaled by height, so the background keeps its aspect ratio. With bIsPretty it
    /// is centered: at 2560x1080 it is 1920 wide starting at x 320.
    /// </summary>
    protected Rect ScreenBackgroundRect(bool bIsPretty = false)
    {
        float x = 0;
        if(bIsPretty)
        {
            x = (Screen.width - Y(DEFAULT_WIDTH)) / 2;
        }
        return new Rect(x, 0, Y(DEFAULT_WIDTH), Screen.height);
    }
    protected bool IsGameEnglish()
    {
        return A_Language.language == A_Language.Language.ENGLISH;
    }
    protected bool IsEscapeButtonPressed()
    {
        return A_InputManager.IsEscapeButtonPressed();
    }

    /// <summary>
    /// Scales by width, or by height when keeping the aspect ratio. At 2560x1080, X(300) is 400 and
    /// X(300,true) is 300.
    /// </summary>
    public float X(float x_for_defaultWidth, bool bKeepAspectRatio = false)
    {
        if(bKeepAspectRatio)
            return Y(x_for_defaultWidth);
        return x_for_defaultWidth * Screen.width / DEFAULT_WIDTH;
    }
    public float Y(float y_for_defaultHeight)
    {
        return y_for_defaultHeight * Screen.height / DEFAULT_HEIGHT;
    }

	void Start () 
    {
	
	}
	void Update () 
    {
	
	}
}
