/*
 * Shows the end-of-round score board. Initialize picks the PlayerPrefs keys and loads the best
 * score, then Print takes the round's score and handles the rest in order. Print sets the share
 * text, updates the daily best, saves a new best, chooses a medal and its achievement flags, draws
 * both numbers and plays the Appear clip. Every PlayerPrefs write except the day marker and daily
 * reset is skipped when the cheat flag is set, and the best score is uploaded only when the flag
 * is clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_ScoreBoard : MonoBehaviour 
{
	public GameObject		gObj;
	public Animator 		anim_ScoreBoard;

	public Image[] 			a_Image_Score = new Image[5];
	public Image[] 			a_Image_BestScore = new Image[5];
	public Sprite[]			a_Sprite_Number = new Sprite[10];

	public Image			image_Medal;
	public Sprite[]			sprite_Medal = new Sprite[4];
	public int[]			medal_Score = new int[4];
		
	public Animator 		anim_NewBestLabel;
	public Image			image_NewBestLabel;

	public GameObject		obj_MedalGlint;

	public Button			buttonShare;
	private string			strShareText;

	private string			key_BestScore_Code1;
	private string			key_BestScore_Code2;
	private string			key_BestScoreDaily_Code1;
	private string			key_BestScoreDaily_Code2;

	private Code 			codeScore;
	private Code 			codeBestScore;
	private bool			isNewBestScore;

	public void Initialize(bool _isSoloMode)
	{
		// Only the solo branch assigns the four keys; with false they are left unassigned before
		// the reads below.
		if(_isSoloMode)
		{
			key_BestScore_Code1		= "Code1_Best_Score";
			key_BestScore_Code2		= "Code2_Best_Score";
			key_BestScoreDaily_Code1= "Code1_Best_Score_Daily";
			key_BestScoreDaily_Code2= "Code2_Best_Score_Daily";
		}

		codeBestScore = new Code(
									PlayerPrefs.GetInt(key_BestScore_Code1, Code.zeroCode1),
									PlayerPrefs.GetInt(key_BestScore_Code2, Code.zeroCode2),
									10000
								);
	}
	
	public void Print(Code _codeScore)
	{
		codeScore = _codeScore;
		// Computed before the best is overwritten below, since afterwards the two values would
		// match.
		isNewBestScore = (codeScore.GetValue() > codeBestScore.GetValue());

		InitializeShareButton();
		
		SetDailyBestScore();

		if (isNewBestScore)
		{
			Invoke("ShowNewBestLabel", 0.5f);
			codeBestScore.SetValue(codeScore);

			if (!AntiSpeedHack.Instance.isCheater)
			{
				PlayerPrefs.SetInt(key_BestScore_Code1, codeBestScore.code1);
				PlayerPrefs.SetInt(key_BestScore_Code2, codeBestScore.code2);
			}
		}

		SetMedal(codeScore.GetValue());

		PrintNumber_RightAligned(a_Image_Score, a_Sprite_Number, codeScore.GetValue().ToString());

		PrintNumber_RightAligned(a_Image_BestScore, a_Sprite_Number, codeBestScore.GetValue().ToString());

		Sound_Helper.Instance.MakeSound_whoosh();
		anim_ScoreBoard.Play("Appear");

		if (!AntiSpeedHack.Instance.isCheater)
		{
			MyPluginsManager.Instance.leaderboardAndAchievement.UploadScoreAndAchievement(codeBestScore);
		}
	}

	private void SetDailyBestScore()
	{
		// Ticks become whole hours, shift back 8 hours and divide into 24-hour days, so the day
		// number changes at 08:00 UTC. For example, hour 55 gives (55-8)/24 = 1 and hour 56 gives
		// 2.
		int _thisDayTime = (int)((System.DateTime.UtcNow.Ticks/System.TimeSpan.TicksPerSecond/3600-8)/24);
		if (_thisDayTime != PlayerPrefs.GetInt("DateTime_Day", 0))
		{
			PlayerPrefs.SetInt("DateTime_Day", _thisDayTime);
			
			// A new day resets the daily best to Code's zero pair, even when the cheat flag is
			// set.
			PlayerPrefs.SetInt(key_BestScoreDaily_Code1, Code.zeroCode1);
			PlayerPrefs.SetInt(key_BestScoreDaily_Code2, Code.zeroCode2);
		}
		
		if (codeScore.GetValue() > Code.GetValueOfCode(	PlayerPrefs.GetInt(key_BestScoreDaily_Code1, Code.zeroCode1),
														PlayerPrefs.GetInt(key_BestScoreDaily_Code2, Code.zeroCode2)) )
		{
			if (!AntiSpeedHack.Instance.isCheater)
			{
				PlayerPrefs.SetInt(key_BestScoreDaily_Code1, codeScore.code1);
				PlayerPrefs.SetInt(key_BestScoreDaily_Code2, codeScore.code2);
			}
		}
	}

	private void ShowNewBestLabel()
	{
		image_NewBestLabel.enabled = true;
		anim_NewBestLabel.enabled = true;
		Sound_Helper.Instance.MakeSound_newBestScore();
		// Turns the label's animator off again 0.37 s later.
		Invoke("On333msOf_ShowNewBestLabel", 0.37f);
	}
	
	private void On333msOf_ShowNewBestLabel()
	{
		anim_NewBestLabel.enabled = false;
	}

	private void SetMedal(int _score)
	{
		// Thresholds are tested from the highest down, so medal_Score must ascend. For example,
		// with thresholds 10, 20, 30 and 40, a score of 25 gets sprite 1. Gold and platinum also
		// show the glint, and a score below the lowest threshold hides the medal image.
		if (_score >= medal_Score[3])
		{
			image_Medal.sprite = sprite_Medal[3];
			obj_MedalGlint.SetActive(true);

			if (!AntiSpeedHack.Instance.isCheater)
			{
				PlayerPrefs.SetInt("Achievement4PlatinumMedal", 1);
			}
		}
		else if (_score >= medal_Score[2])
		{
			image_Medal.sprite = sprite_Medal[2];
			obj_MedalGlint.SetActive(true);

			if (!AntiSpeedHack.Instance.isCheater)
			{
				PlayerPrefs.SetInt("Achievement3GoldMedal", 1);
			}
		}
		else if (_score >= medal_Score[1])
		{
			image_Medal.sprite = sprite_Medal[1];

			if (!AntiSpeedHack.Instance.isCheater)
			{
				PlayerPrefs.SetInt("Achievement2SilverMedal", 1);
			}
		}
		else if (_score >= medal_Score[0])
		{
			image_Medal.sprite = sprite_Medal[0];

			if (!AntiSpeedHack.Instance.isCheater)
			{
				PlayerPrefs.SetInt("Achievement1BronzeMedal", 1);
			}
		}
		else
		{
			image_Medal.enabled = false;
		}

		// This achievement depends only on the score, not on the medal chosen.
		if (_score >= 120)
		{
			if (!AntiSpeedHack.Instance.isCheater)
			{
				PlayerPrefs.SetInt("Achievement5BoloBirdInTheSky", 1);
			}
		}
	}

	private void PrintNumber_RightAligned(Image[] _a_Image, Sprite[] _a_Sprite_Number, string _string)
	{
		// Image 0 is the rightmost digit, and a digit character minus 48 is its sprite index;
		// digits past the image count are dropped.
		for (int i=0; i<_a_Image.Length; i++)
		{
			if (i < _string.Length)
			{
				_a_Image[i].enabled = true;
				_a_Image[i].sprite = _a_Sprite_Number[_string[_string.Length-1-i]-48];
				_a_Image[i].SetNativeSize();
			}
			else
			{
				_a_Image[i].enabled = false;
			}
		}
	}

	private void InitializeShareButton()
	{
		if(isNewBestScore)
		{
			strShareText = codeScore.GetValue() + "! New best score on Bolo Bird. @raltetroGames https://play.google.com/store/apps/details?id=com.raltetro.bolobird";
		}
		else
		{
			strShareText = codeScore.GetValue() + " on Bolo Bird. My best is " + codeBestScore.GetValue() + ". @raltetroGames https://play.google.com/store/apps/details?id=com.raltetro.bolobird";
		}

		// The listener reads strShareText when clicked, so it shares the text built on this call.
		buttonShare.onClick.AddListener  (() => 
		{
			Sound_Helper.Instance.MakeSound_button_click();
			MyPluginsManager.Instance.boloShare.ShareWithScreenshot(strShareText);
		});
	}
}
