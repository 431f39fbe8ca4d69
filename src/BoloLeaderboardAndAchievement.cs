/*
 * Connects to Google Play games services, submits a best score to one leaderboard and unlocks five
 * achievements from flags kept in PlayerPrefs. Initialize subscribes once to the connection,
 * achievements-loaded and score-submitted events, then connects. A successful connection sets
 * isReady and loads achievements, and each one reported unlocked gets an "Uploaded..." flag so
 * UploadAchievement stops sending it. UploadScore submits either the passed score or the stored
 * daily best, and OnScoreSubmited saves that score as the stored best when it is higher. Until
 * isReady, uploads are dropped and the GUI calls only reconnect.
 */
using UnityEngine;

public class BoloLeaderboardAndAchievement {

	// static
	private const string LEADERBOARD_SOLO = "YOUR_LEADERBOARD_ID";
	
	private const string ACHIEVEMENT_1_BRONZE = "YOUR_ACHIEVEMENT_1_ID";
	private const string ACHIEVEMENT_2_SILVER = "YOUR_ACHIEVEMENT_2_ID";
	private const string ACHIEVEMENT_3_GOLD = "YOUR_ACHIEVEMENT_3_ID";
	private const string ACHIEVEMENT_4_PLATINUM = "YOUR_ACHIEVEMENT_4_ID";
	private const string ACHIEVEMENT_5_BB_INTHESKY = "YOUR_ACHIEVEMENT_5_ID";

	/// <summary>
	/// OnAchivmentsLoaded walks indices 0 to 4 of this array, so its length and that loop bound
	/// must change together.
	/// </summary>
	private string[] ID_ACHIEVEMENT = {ACHIEVEMENT_1_BRONZE,
			ACHIEVEMENT_2_SILVER,
			ACHIEVEMENT_3_GOLD,
			ACHIEVEMENT_4_PLATINUM,
			ACHIEVEMENT_5_BB_INTHESKY};

	/// <summary>
	/// Becomes true only on a successful connection result and is never reset here.
	/// </summary>
	private bool isReady = false;
	private bool isInitialized = false;
	/// <summary>
	/// Holds the score last submitted, which OnScoreSubmited reads back to decide whether to save
	/// it.
	/// </summary>
	private Code uploadScoreCode;

	// Score uploading is proceeding
	private bool isScoreUploading = false;

	public BoloLeaderboardAndAchievement()
	{
	}

	public void Initialize()
	{
		// Guards against adding the handlers twice, which would make each event run its handler
		// twice.
		if (false == isInitialized) {
			GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
			GooglePlayManager.ActionAchievementsLoaded += OnAchivmentsLoaded;
			GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;
			SA_Singleton<GooglePlayConnection>.Instance.Connect ();
			isInitialized = true;
		}

		
	}

	/// <summary>
	/// When not connected it only reconnects; showing the board needs a later call after the
	/// connection succeeds.
	/// </summary>
	public void ShowGameCenterGUI()
	{
		if (isReady) {
			UploadScoreAndAchievement_OnShowGUI();
			SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI ();
		} else {
			SA_Singleton<GooglePlayConnection>.Instance.Connect ();
		}
	}

	public void ShowAchievementGUI()
	{
		if (isReady) {
			UploadScoreAndAchievement_OnShowGUI();
			SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI ();
		} else {
			SA_Singleton<GooglePlayConnection>.Instance.Connect ();
		}
	}

	public void UploadScoreAndAchievement(Code _bestScoreCode)
	{
		// Dropped, not queued, while not connected; the stored scores are sent again when a GUI is
		// opened.
		if (false == isReady) {
			return;
		}

		UploadScore (_bestScoreCode);
		UploadAchievement ();
	}

	private void UploadScoreAndAchievement_OnShowGUI()
	{
		UploadScore (new Code (
			PlayerPrefs.GetInt ("Code1_Best_Score", Code.zeroCode1),
			PlayerPrefs.GetInt ("Code2_Best_Score", Code.zeroCode2), 
			10000));
		UploadAchievement ();
	}

	private void UploadScore(Code _bestScoreCode)
	{
		// Allows one submission at a time; a call made before OnScoreSubmited clears the flag is
		// dropped.
		if (isScoreUploading) {
			return;
		}

		isScoreUploading = true;
		// Example: a passed score of 120 against a stored best of 150 submits the daily best
		// instead, while a passed 180 submits 180.
		if (_bestScoreCode.GetValue () <= Code.GetValueOfCode(
			PlayerPrefs.GetInt("Code1_Best_Score", Code.zeroCode1),
			PlayerPrefs.GetInt("Code2_Best_Score", Code.zeroCode2))) {
			// Best score is not actually changed

			// Upload the stored Daily Best score
			uploadScoreCode = new Code(
				PlayerPrefs.GetInt("Code1_Best_Score_Daily", Code.zeroCode1),
				PlayerPrefs.GetInt("Code2_Best_Score_Daily", Code.zeroCode2), 
				10000);
		} else {
			// Best score is actually changed

			// Upload the assigned score to BestScoreCode
			uploadScoreCode = _bestScoreCode;
		}
		SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById(LEADERBOARD_SOLO, uploadScoreCode.GetValue());
		
	}

	/// <summary>
	/// Nothing here sets the "Uploaded..." flags, so an earned medal is sent again on every call
	/// until a successful achievements load reports it unlocked.
	/// </summary>
	private void UploadAchievement()
	{
		// 1 Bronze Medal
		if ((PlayerPrefs.GetInt ("Achievement1BronzeMedal", 0) != 0)
			&& (PlayerPrefs.GetInt ("UploadedAchievement1BronzeMedal", 0) == 0)) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHIEVEMENT_1_BRONZE);
		}
		// 2 Silver Medal
		if ((PlayerPrefs.GetInt ("Achievement2SilverMedal", 0) != 0)
			&& (PlayerPrefs.GetInt ("UploadedAchievement2SilverMedal", 0) == 0)) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHIEVEMENT_2_SILVER);
		}
		// 3 Gold Medal
		if ((PlayerPrefs.GetInt ("Achievement3GoldMedal", 0) != 0)
			&& (PlayerPrefs.GetInt ("UploadedAchievement3GoldMedal", 0) == 0)) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHIEVEMENT_3_GOLD);
		}
		// 4 Platinum Medal
		if ((PlayerPrefs.GetInt ("Achievement4PlatinumMedal", 0) != 0)
			&& (PlayerPrefs.GetInt ("UploadedAchievement4PlatinumMedal", 0) == 0)) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHIEVEMENT_4_PLATINUM);
		}
		// 5 Bolo BIrd in the sky
		if ((PlayerPrefs.GetInt ("Achievement5BoloBirdInTheSky", 0) != 0)
			&& (PlayerPrefs.GetInt ("UploadedAchievement5BoloBirdInTheSky", 0) == 0)) {
			SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(ACHIEVEMENT_5_BB_INTHESKY);
		}
	}

	/// <summary>
	/// Records that the server already has this achievement; any other id is ignored.
	/// </summary>
	private void UnlockAchievement(string _achievement)
	{
		switch (_achievement) {
		case ACHIEVEMENT_1_BRONZE:
			PlayerPrefs.SetInt("UploadedAchievement1BronzeMedal", 1);
			break;

		case ACHIEVEMENT_2_SILVER:
			PlayerPrefs.SetInt("UploadedAchievement2SilverMedal", 1);
			break;

		case ACHIEVEMENT_3_GOLD:
			PlayerPrefs.SetInt("UploadedAchievement3GoldMedal", 1);
			break;

		case ACHIEVEMENT_4_PLATINUM:
			PlayerPrefs.SetInt("UploadedAchievement4PlatinumMedal", 1);
			break;

		case ACHIEVEMENT_5_BB_INTHESKY:
			PlayerPrefs.SetInt("UploadedAchievement5BoloBirdInTheSky", 1);
			break;
		}
	}
	
	private void OnScoreSubmited(GP_LeaderboardResult result) {
		isScoreUploading = false;
		// A failed submission leaves the stored best unchanged, though the flag is still cleared
		// so later uploads can run.
		if (result.IsSucceeded) {
			// store the new score
			if (uploadScoreCode.GetValue() > Code.GetValueOfCode(
				PlayerPrefs.GetInt("Code1_Best_Score", Code.zeroCode1),
				PlayerPrefs.GetInt("Code2_Best_Score", Code.zeroCode2)))
			{
				PlayerPrefs.SetInt("Code1_Best_Score", uploadScoreCode.code1);
				PlayerPrefs.SetInt("Code2_Best_Score", uploadScoreCode.code2);
			}
		}
	}
	
	private void OnAchivmentsLoaded (GooglePlayResult result) {
		if (result.IsSucceeded) {
			// Every achievement the server reports unlocked gets its "Uploaded..." flag here,
			// including ones unlocked elsewhere.
			for(int i = 0; i < 5; i += 1) {
				if (SA_Singleton<GooglePlayManager>.Instance.GetAchievement(ID_ACHIEVEMENT[i]).State ==
				    GPAchievementState.STATE_UNLOCKED) {
					UnlockAchievement(ID_ACHIEVEMENT[i]);
				}
			}
		}
	}
	
	private void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
		// On failure isReady stays false, and the GUI methods try Connect again.
		if(result.IsSuccess) {
			isReady = true;
			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements();
		}
	}
}
