/// <summary>
/// Option values for ad requests: viewer gender and birth month, orientation, banner size, mockup
/// style and screen alignment.
/// </summary>
public enum AdGender
{
	UNKNOWN,
	MALE,
	FEMALE,
}

public enum AdMonth
{
	JANUARY,
	FEBRUARY,
	MARCH,
	APRIL,
	MAY,
	JUNE,
	JULY,
	AUGUST,
	SEPTEMBER,
	OCTOBER,
	NOVEMBER,
	DECEMBER,
}

public enum AdOrientation
{
	HORIZONTAL,
	VERTICAL,
}

public enum AdSize
{
	BANNER,
	IAB_MRECT,
	IAB_BANNER,
	IAB_LEADERBOARD,
	SMART_BANNER,
}

public enum AdMockupStyle
{
	DARK,
	LIGHT,
}

public enum AdHorizontalPosition
{
	CENTER_HORIZONTAL,
	LEFT,
	RIGHT,
}

public enum AdVerticalPosition
{
	CENTER_VERTICAL,
	TOP,
	BOTTOM,
}
