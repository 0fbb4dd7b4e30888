/// <summary>
/// Shared enumerations with explicit values counting up from zero. Other classes use them as
/// request codes, states and options.
/// </summary>
public enum ActionState
{
	ActionNotRunning = 0,
	ActionRun = 1,
	ActionPause = 2,
	ActionComplete = 3,
}

public enum EaseActionType
{
	EaseNone = 0,
	EaseNormal = 1,
	EaseCubic = 2,
	EaseExponential = 3,
	EaseElastic = 4,
}

public enum EaseType
{
	EaseIn = 0,
	EaseOut = 1,
	EaseInOut = 2,
}

public enum FileBrowserType
{
	File = 0,
	Directory = 1,
}

public enum eADS_DISPLAY_INTERVAL_TYPE
{
	TimeDelay = 0,
	Counter = 1,
}

/// <summary>
/// The shown code passes MoreGames from the main menu tray and InAppNonConsumable for the theme
/// purchase to ExternalInterfaceHandler.SendRequest. The purchase callback gets the request type
/// back as its first argument.
/// </summary>
public enum eEXTERNAL_REQ_TYPE
{
	InAppConsumable = 0,
	InAppNonConsumable = 1,
	Show_Banner_Top_Ads = 2,
	Show_Banner_Bottom_Ads = 3,
	Show_FullScreen_Ads = 4,
	Hide_Banner_Ads = 5,
	Send_Flurry = 6,
	RateApplication = 7,
	RateFromMenuPage = 8,
	MoreGames = 9,
	CheckNetConnection = 10,
	AirDropSharing = 11,
	Hide_FullScreen_Ads = 12,
	showExitAd = 13,
	GoogleAnalytics = 14,
}

public enum eFadeConditions
{
	NoFade = 0,
	FadeInOnly = 1,
	FadeOutOnly = 2,
	FadeInAndOut = 3,
}

/// <summary>
/// The main menu sends show_LeaderBoard through GameCentreHandler.SendGCRequest when HighScore is
/// tapped.
/// </summary>
public enum eGAMECENTER_REQ_TYPE
{
	Login = 0,
	send_Score = 1,
	send_Achivement = 2,
	show_LeaderBoard = 3,
	show_Achivement = 4,
	isLoggedIn = 5,
	show_CustomLeaderboard = 6,
	show_CustomAchivement = 7,
	send_ChallengeFriend = 8,
	send_IniviteFriend = 9,
}

public enum eGAMECENTER_RETURN_TYPE
{
	name = 0,
	score = 1,
	challengeCount = 2,
	localPlayerScore = 3,
	localPlayerRank = 4,
}

public enum eGUI_ITEMS_MANAGER_STATE
{
	Enter = 0,
	Settled = 1,
	Exiting = 2,
	ExitComplete = 3,
}

public enum eGUI_ITEM_TYPE
{
	Image = 0,
	Text = 1,
	Button = 2,
}
