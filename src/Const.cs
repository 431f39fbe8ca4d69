/*
 * Holds compile-time constants shared across the game: product identifiers, world-space spacings
 * and borders for characters, enemies and clouds, share text fragments, and the PlayerPrefs key
 * strings for settings, coin and score pairs, achievements, unlocks and multiplayer.
 */
using UnityEngine;

public class Const
{
    public const string PRODUCT_VERSION = "1.0.0";
    public const int PRODUCT_ID = 0;
    public const string PRODUCT_NAME = "Bolo Bird";
    public const string BUNDLE_IDENTIFIER = "com.raltetro.bolobird";

    // 1. hard code of landscape game(2014/06/24)
    // ResetCameraPosition(args) in CameraManager is link to CP_PLATFORM
    public const float F_CHARACTER_SPRITE_BODY_WIDTH = 12f;
	/// <summary>
	/// StageManager sizes its pools as 1 plus the ceiling of 16 divided by F_ENEMY_DISTANCE or
	/// F_CLOUD_DISTANCE_MIN, times screen height over width. A larger spacing means fewer pooled
	/// objects.
	/// </summary>
	public const float F_ENEMY_DISTANCE = 6.8f;
	public const float F_CLOUD_DISTANCE_MIN = 7.55f;
	public const float F_CLOUD_DISTANCE_MAX = 8.55f;
	public const float F_ENEMY_SPRITE_BODY_WIDTH = 31f;
	/// <summary>
	/// Each border pair is symmetric around zero: 7.1 for characters, 5.7 for enemies and 10.46 for
	/// clouds.
	/// </summary>
	public const float F_RIGHT_BORDER_FOR_CHARACTER = 7.1f;
	public const float F_LEFT_BORDER_FOR_CHARACTER = -7.1f;
	public const float F_RIGHT_BORDER_FOR_ENEMY = 5.7f;
	public const float F_LEFT_BORDER_FOR_ENEMY = -5.7f;
	public const float F_RIGHT_BORDER_FOR_CLOUD = 10.46f;
	public const float F_LEFT_BORDER_FOR_CLOUD = -10.46f;
	
	public const string URL_RALTETRO_FACEBOOK = "https://www.facebook.com/raltetroGames";
    public const string URL_RALTETRO_TWITTER = "https://twitter.com/raltetroGames";
    public const string URL_MORE_GAMES = "http://play.google.com/store/search?q=pub:raltetro";
    public const string URL_DOWNLOAD_SITE = "https://play.google.com/store/apps/details?id=com.raltetro.bolobird";
    /// <summary>
    /// All parts are const, so the share text is joined at compile time.
    /// </summary>
    public const string STR_SHARE_THE_GAME = "Bolo Bird is an awesome arcade game. Check it out. @raltetroGames " + URL_DOWNLOAD_SITE;

    /// <summary>
    /// _0 begins with a space and _1 with a period, so each is meant to be joined onto other text
    /// rather than shown alone.
    /// </summary>
    public const string STR_SHARE_SCORE_0 = " on Bolo Bird. My best is ";
    public const string STR_SHARE_SCORE_1 = ". @raltetroGames " + URL_DOWNLOAD_SITE;

    public const string STR_SHARE_SCORE_NEW_BEST = "! New best score on Bolo Bird. @raltetroGames " + URL_DOWNLOAD_SITE;

    // IAP
    public const string KEY_IAP_NO_ADS = "KeyIAP_NoAds";

    public const string KEY_PLEASE_RATE_US_COUNTER = "WindowPleaseRateUs_Counter";

    public const string KEY_SETTINGS_IS_AUDIO_OFF = "Settings_Is_Audio_OFF";
	
    public const string KEY_DATE_TIME_DAY = "DateTime_Day";

    /// <summary>
    /// Each stored integer uses two keys, one for each masked half, matching the two key arguments
    /// of Code.AddValueToPlayerPrefs.
    /// </summary>
    public const string KEY_CODE1_COIN = "Code1_Coin";
    public const string KEY_CODE2_COIN = "Code2_Coin";

    public const string KEY_CODE1_BEST_SCORE = "Code1_Best_Score";
    public const string KEY_CODE2_BEST_SCORE = "Code2_Best_Score";

    public const string KEY_CODE1_BEST_SCORE_DAILY = "Code1_Best_Score_Daily";
    public const string KEY_CODE2_BEST_SCORE_DAILY = "Code2_Best_Score_Daily";

    /// <summary>
    /// These strings equal the best score keys above, so reads and writes through either pair reach
    /// the same PlayerPrefs entries.
    /// </summary>
    public const string KEY_CODE1_UPLOADED_BEST_SCORE = "Code1_Best_Score";
    public const string KEY_CODE2_UPLOADED_BEST_SCORE = "Code2_Best_Score";

    // achievement
    public const string KEY_ACHIEVEMENT_1_BRONZE_MEDAL = "Achievement1BronzeMedal";
    public const string KEY_ACHIEVEMENT_2_SILVER_MEDAL = "Achievement2SilverMedal";
    public const string KEY_ACHIEVEMENT_3_GOLD_MEDAL = "Achievement3GoldMedal";
    public const string KEY_ACHIEVEMENT_4_PLATINUM_MEDAL = "Achievement4PlatinumMedal";
    public const string KEY_ACHIEVEMENT_5_BOLOBIRD_INTHESKY = "Achievement5BoloBirdInTheSky";
    
    public const string KEY_UPLOADED_ACHIEVEMENT_1_BRONZE_MEDAL = "UploadedAchievement1BronzeMedal";
    public const string KEY_UPLOADED_ACHIEVEMENT_2_SILVER_MEDAL = "UploadedAchievement2SilverMedal";
    public const string KEY_UPLOADED_ACHIEVEMENT_3_GOLD_MEDAL = "UploadedAchievement3GoldMedal";
    public const string KEY_UPLOADED_ACHIEVEMENT_4_PLATINUM_MEDAL = "UploadedAchievement4PlatinumMedal";
    public const string KEY_UPLOADED_ACHIEVEMENT_5_BOLOBIRD_INTHESKY = "UploadedAchievement5BoloBirdInTheSky";

    // unlocked characters and hats, using bool
    public const string KEY_IS_CHARACTER_UNLOCKED = "Is_Character_Unlocked_";
    public const string KEY_IS_HAT_UNLOCKED = "Is_Hat_Unlocked_";

    public const string KEY_ACTIVE_CHARACTER_ID = "Active_Character_ID_";
    public const string KEY_ACTIVE_HAT_ID = "Active_Hat_ID_";

    // multiplayer
    public const string KEY_MUTIPLAYER_PLAYER_AMOUNT = "Mutiplayer_Player_AMOUNT";
    public const string KEY_HAS_MULTIPLAYER_MODE_BEEN_PLAYED = "HasMultiplayerModeBeenPlayed";
}// class
