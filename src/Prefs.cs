/*
 * Collects game-wide constants in one plain class: short string keys and identifiers for saved
 * settings, purchases, navigation, per-level and per-theme progress and leaderboards, plus fixed
 * point values for scoring. Nothing here runs; other code reads these values. The per-theme
 * entries come in parallel sets of four, so adding a theme means adding one constant to every such
 * set.
 */
using UnityEngine;

public class Prefs
{
	public const bool USE_LEVEL_UNLOCK_CHEAT = false;

	/// <summary>
	/// Keys for the airstrike count and for one-off prompt and social flags.
	/// </summary>
	public const string AIRSTRIKE_COUNT = "air";
	public const string FACEBOOK_LIKED = "fbLiked";
	public const string TWITTER_LIKED = "twitterLiked";
	public const string ASK_ABOUT_AIRSTRIKES = "asAsk";

	// in-app purchases
	public const string IAP_5AIRSTRIKES = "stupidzombies.5airstrikes3";
	/// <summary>
	/// Purchase identifiers for the airstrike packs, with the pack size in each name; the trailing
	/// digits differ between packs, so each one must be copied exactly rather than built from the
	/// pack size.
	/// </summary>
	public const string IAP_10AIRSTRIKES = "stupidzombies.10airstrikes2";
	public const string IAP_50AIRSTRIKES = "stupidzombies.50airstrikes3";
	public const string IAP_100AIRSTRIKES = "stupidzombies.100airstrikes2";

	/// <summary>
	/// The purchase public key is kept as five separate parts, so any code that uses it has to join
	/// all five in order.
	/// </summary>
	public const string IAP_PUBLIC_KEY1 = "YOUR_IAP_PUBLIC_KEY_PART1";
	public const string IAP_PUBLIC_KEY2 = "YOUR_IAP_PUBLIC_KEY_PART2";
	public const string IAP_PUBLIC_KEY3 = "YOUR_IAP_PUBLIC_KEY_PART3";
	public const string IAP_PUBLIC_KEY4 = "YOUR_IAP_PUBLIC_KEY_PART4";
	public const string IAP_PUBLIC_KEY5 = "YOUR_IAP_PUBLIC_KEY_PART5";

	/// <summary>
	/// One price key per airstrike pack, matching the four purchase identifiers above.
	/// </summary>
	public const string IAP_5PRICE = "iap5price";
	public const string IAP_10PRICE = "iap10price";
	public const string IAP_50PRICE = "iap50price";
	public const string IAP_100PRICE = "iap100price";

	/// <summary>
	/// Keys that track when the review prompt was last asked and how many wins have passed since.
	/// </summary>
	public const string REVIEW_ASKED_VERSION = "reviewversion";
	public const string REVIEW_WIN_COUNTER = "reviewcounter";

	/// <summary>
	/// Keys that carry menu and level-select state between scenes, such as which level, theme and
	/// chapter to open and whether the player came from a game.
	/// </summary>
	public const string SCROLL_LOCATION = "scroll";
	public const string LEVEL_TO_LOAD = "ltl";
	public const string LEVEL_TO_LOAD_INDEX = "ltli";
	public const string THEME_TO_LOAD = "theme";
	public const string CHAPTER_NUMBER = "chapter";
	public const string THEME_NUMBER = "themenmbr";
	public const string FROM_GAME = "fromGame";

	/// <summary>
	/// Per-level result keys: score, shots used and stars earned.
	/// </summary>
	public const string LEVEL_SCORE = "score";
	public const string LEVEL_SHOT_COUNT = "shots";
	public const string LEVEL_STAR_COUNT = "lvstars";

	/// <summary>
	/// Each per-theme group from here holds exactly four entries, one for each of themes 1 to 4.
	/// </summary>
	public const string THEME1_LEVELS_UNLOCKED = "thm1unlock";
	public const string THEME2_LEVELS_UNLOCKED = "thm2unlock";
	public const string THEME3_LEVELS_UNLOCKED = "thm3unlock";
	public const string THEME4_LEVELS_UNLOCKED = "thm4unlock";

	public const string THEME1_TOTAL_SCORE = "t1total";
	public const string THEME2_TOTAL_SCORE = "t2total";
	public const string THEME3_TOTAL_SCORE = "t3total";
	public const string THEME4_TOTAL_SCORE = "t4total";

	public const string THEME1_TOTAL_STARS = "t1stars";
	public const string THEME2_TOTAL_STARS = "t2stars";
	public const string THEME3_TOTAL_STARS = "t3stars";
	public const string THEME4_TOTAL_STARS = "t4stars";

	public const string THEME_PANEL = "thmpanel";

	public const string THEME1_STARS_NEED = "t1needed";
	public const string THEME2_STARS_NEED = "t2needed";
	public const string THEME3_STARS_NEED = "t3needed";
	public const string THEME4_STARS_NEED = "t4needed";

	// scoring
	public const int SCORE_ZOMBIE = 1000;
	/// <summary>
	/// These amounts match the exact values that ScoreManager.AddToScore tests to choose a popup
	/// (250, 1000, 1500, 2000, 3000). A new amount outside that set still adds to the score but
	/// shows no popup, and changing one needs the matching branch there changed as well.
	/// </summary>
	public const int SCORE_ZOMBIE_HEADSHOT = 2000;
	public const int SCORE_ZOMBIE_OBJECTHIT = 1500;
	public const int SCORE_EXTRA_BULLET = 3000;
	public const int SCORE_CRATE = 250;

	public const string THEME1_NAME = "theme_1";
	public const string THEME2_NAME = "theme_2";
	public const string THEME3_NAME = "theme_3";
	public const string THEME4_NAME = "theme_4";

	// leaderboards
	public const string GAMECENTER_LEADERBOARD = "gcleaderboard";
	/// <summary>
	/// Leaderboard identifiers for four themes across three chapters, where chapter one has no
	/// chapter suffix, plus one total board: 13 entries in all.
	/// </summary>
	public const string THEME1_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_THEME1";
	public const string THEME2_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_THEME2";
	public const string THEME3_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_THEME3";
	public const string THEME4_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_THEME4";
	public const string THEME1_CH2_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_THEME1_CH2";
	public const string THEME2_CH2_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_THEME2_CH2";
	public const string THEME3_CH2_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_THEME3_CH2";
	public const string THEME4_CH2_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_THEME4_CH2";
	public const string THEME1_CH3_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_THEME1_CH3";
	public const string THEME2_CH3_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_THEME2_CH3";
	public const string THEME3_CH3_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_THEME3_CH3";
	public const string THEME4_CH3_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_THEME4_CH3";
	public const string TOTAL_GAMECENTER_LEADERBOARD = "LEADERBOARD_ID_TOTAL";

	/// <summary>
	/// Counters for the registration and ad-display events.
	/// </summary>
	public const string APPLEADS_REGISTER_COUNTER = "appleadsRegCount";
	public const string APPLEADS_AD_COUNTER = "appleadsAdCount";
}
