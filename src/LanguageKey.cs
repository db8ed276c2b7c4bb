/// <summary>
/// Lists the keys for localized UI text, grouped by screen: default buttons, system messages,
/// login, menu, community, shop, friends, support, wardrobe, stats, profile, options and team play.
/// Values are numbered in declaration order from Yes at 0, so inserting a key shifts every later
/// number. TranslationKeys builds its string constants from these member names with nameof, so
/// renaming a member changes those strings too.
/// </summary>
public enum LanguageKey {
    // default buttons
	Yes,
	No,
	Ok,

	// system
	SettingSaved,
	LoadingStadiumData,
	LoadingSound,
	AreYouSureToClearData,
	ConnectingToServer,
	ConnectionError,
	Disconnected,

	// login
	Login,
	Logout,
	Username,
	Password,
	KeepMeLoggedIn,
	Register,
	ConfirmPassword,
	ErrorUserNameDoesntExist,
	ErrorPasswordDoesntMatch,
	ErrorPasswordConfirmationDoesntMatch,

	// menu
	MenuPlay,
	MenuCommunity,
	MenuShop,
	MenuWardrobe,
	MenuProfile,
	MenuOptions,
	MenuLogout,
	EnterText,
	LogoutConfirmQuestion,

	// community
	Inbox,
	Friends,
	Media,
	Support,
	Credits,

	New,
	Sent,
	To,

	//shop
	Title,

	ObtainedTitle1,
	ObtainedTitle2,
	ObtainedTitle3,
	ObtainedTitle4,

	Tokens,
	Emotes,
	Avatars,
	Boosters,

	//modal
	List,
	Pending,

	LastOnline,
	Level,

    //friends
    FriendsTab,

    //support
    Contact,
    ReportBug,
    Send,

    //wardrobe
    CharacterIntro,
    Buy,
    Select,
    Stats,
    Outfits,
    Colors,

    //stats
    Health,
    Deffence,
    AttackPower,
    CriticalChance,
    AttackSpeed,
    MovementSpeed,

    //profile
    Overview,
    Achievements,
    DailyQuests,
    Collection,
    Completed,

    //opions
    Graphics,
    Sound,
    TextureQuality,
    ColorCorrection,
    Bloom,
    AntiAliasing,
    Low,
    High,
    SFX,
    Music,
    On,
    Off,

    //teamPlay
    TeamPlayerWaiting,
    TeamPlayerReady,
    Menu,
    From
}
