/*
 * Calls game objects directly after a fresh start to check rules that a scripted round reaches
 * slowly: score digit layout, medal tiers, power bar timing, the daily best reset, speed-hack
 * detection and the stage shift. Scores are passed as Code values, and results are read from
 * images, prefs and private fields. Time is moved on with Host.Frames, where 60 frames count as
 * one second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoloRuleTests
{
	static Code Score(int value)
	{
		// Wraps a plain score in the encoded form the score board expects.
		Code code = new Code(10000);
		code.AddValue(value);
		return code;
	}

	static string Sprites(Image[] images)
	{
		// Lists the sprite names of the enabled digit images, lowest digit first.
		return string.Join(" ", images.Where(i => i.enabled).Select(i => i.sprite.name));
	}

	[Fact]
	public void ScoreDigitsAreCentredWithANarrowerOne()
	{
		World.Fresh();
		World.StartGame();
		GUI_Manager gui = GUI_Manager.Instance;

		// The first digit's x depends on how many digits show and on which digits they are.
		gui.PrintScore(17);
		Assert.Equal("num_1 num_7", Sprites(gui.image_Score));
		Assert.Equal(-7f, gui.image_Score[0].rectTransform.anchoredPosition.x);
		gui.PrintScore(0);
		Assert.Equal("num_0", Sprites(gui.image_Score));
		Assert.Equal(-5f, gui.image_Score[0].rectTransform.anchoredPosition.x);
		gui.PrintScore(20308);
		Assert.Equal("num_2 num_0 num_3 num_0 num_8", Sprites(gui.image_Score));
		Assert.Equal(-21f, gui.image_Score[0].rectTransform.anchoredPosition.x);
	}

	[Fact]
	public void MedalTiersGlintAndTheSkyAchievement()
	{
		// Each tier starts on a fresh world: 9 earns nothing, 10 bronze, 29 still silver, 30 gold
		// with a glint, 120 platinum.
		foreach (var (score, medal, glint, achievement) in new[] { (9, null, false, null), (10, "medal_bronze", false, "Achievement1BronzeMedal"), (29, "medal_silver", false, "Achievement2SilverMedal"), (30, "medal_gold", true, "Achievement3GoldMedal"), (120, "medal_platinum", true, "Achievement4PlatinumMedal") })
		{
			World.Fresh();
			World.StartGame();
			GUI_ScoreBoard board = GUI_Manager.Instance.gui_ScoreBoard;
			board.gObj.SetActive(true);
			board.Print(Score(score));

			Assert.Equal(medal, board.image_Medal.enabled ? board.image_Medal.sprite.name : null);
			Assert.Equal(glint, board.obj_MedalGlint.activeSelf);
			// Only one medal achievement key may be saved per score.
			Assert.Equal(achievement, Host.Prefs.Keys.FirstOrDefault(k => k.EndsWith("Medal")));
			Assert.Equal(score >= 120 ? 1 : 0, PlayerPrefs.GetInt(Const.KEY_ACHIEVEMENT_5_BOLOBIRD_INTHESKY));
		}
	}

	[Fact]
	public void ThePowerBarWarnsThreeTimesThenEmptiesAndSpeedsUpToTheLastLevel()
	{
		World.Fresh();
		World.StartGame();
		PowerBar bar = GUI_Manager.Instance.powerBar;
		bar.StartReduce();

		// 21 seconds are enough to drain the bar with three warnings before the exhaust sound.
		string printed = World.Printed(() => Host.Frames(60 * 21));
		Assert.Equal(new[] { "sound: countDown", "sound: countDown", "sound: countDown", "sound: exhaust" }, printed.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("sound: ")));
		Assert.False(GUI_Manager.Instance._controller.canFly);
		bar.Restore();
		Assert.True(GUI_Manager.Instance._controller.canFly);

		for (int level = 1; level <= 10; level++)
		{
			bar.SpeedUp();
		}
		// Ten speed-ups leave reduceSpeed at 0.004.
		Assert.Equal(0.004f, World.Field<float>(bar, "reduceSpeed"));
		Host.Frames(60 * 4);
		// After four seconds at that speed the bar is down to a scale of 0.2.
		Assert.Equal(0.2f, bar.rectTransform_PowerBarValue.localScale.x, 0.001f);
	}

	[Fact]
	public void TheDailyBestStartsAgainOnANewDay()
	{
		World.Fresh();
		World.StartGame();
		Code fifty = Score(50);
		PlayerPrefs.SetInt("Code1_Best_Score_Daily", fifty.code1);
		PlayerPrefs.SetInt("Code2_Best_Score_Daily", fifty.code2);
		GUI_ScoreBoard board = GUI_Manager.Instance.gui_ScoreBoard;
		// Converts ticks to whole hours, subtracts 8 and divides by 24 to get the day number the
		// game stores.
		int today = (int)((DateTime.UtcNow.Ticks / 10000000 / 3600 - 8) / 24);

		PlayerPrefs.SetInt("DateTime_Day", today);
		// On the same day, a score of 5 leaves the stored 50.
		board.Print(Score(5));
		Assert.Equal(50, Code.GetValueOfCode(PlayerPrefs.GetInt("Code1_Best_Score_Daily"), PlayerPrefs.GetInt("Code2_Best_Score_Daily")));

		PlayerPrefs.SetInt("DateTime_Day", today - 1);
		// On a new day, the daily best starts again at 5 and the stored day moves to today.
		board.Print(Score(5));
		Assert.Equal(5, Code.GetValueOfCode(PlayerPrefs.GetInt("Code1_Best_Score_Daily"), PlayerPrefs.GetInt("Code2_Best_Score_Daily")));
		Assert.Equal(today, PlayerPrefs.GetInt("DateTime_Day"));
	}

	[Fact]
	public void ThreeFastSamplesInARowFlagACheaterWhoseRoundIsNotSaved()
	{
		World.Fresh();
		World.StartGame();
		// Three samples at the normal rate flag nothing.
		Host.Frames(301 * 3);
		Assert.False(AntiSpeedHack.Instance.isCheater);

		// Two fast samples, then a normal one, resets the run; two more fast ones are still not
		// enough, and the third in a row flags the cheater.
		Application.targetFrameRate = 100;
		Host.Frames(301 * 2);
		Application.targetFrameRate = 60;
		Host.Frames(301);
		Application.targetFrameRate = 100;
		Host.Frames(301 * 2);
		Assert.False(AntiSpeedHack.Instance.isCheater);
		Host.Frames(301);
		Assert.True(AntiSpeedHack.Instance.isCheater);

		// Once flagged, coins, best scores and achievements are no longer saved.
		GUI_Manager.Instance.coinBoard.codeCoin.AddValue(7);
		GUI_Manager.Instance.coinBoard.PrintAndSave();
		GUI_Manager.Instance.gui_ScoreBoard.Print(Score(40));
		Assert.DoesNotContain(Host.Prefs.Keys, k => k.StartsWith("Achievement"));
		foreach (string saved in new[] { "Coin", "Best_Score", "Best_Score_Daily" })
		{
			Assert.Equal(0, Code.GetValueOfCode(PlayerPrefs.GetInt("Code1_" + saved, Code.key1), PlayerPrefs.GetInt("Code2_" + saved, Code.key2)));
		}
	}

	[Fact]
	public void TheStageShiftKeepsScoreHeightsCoinsCloudsAndEnemiesInStep()
	{
		World.Fresh();
		World.StartGame();
		Host.Click(World.Find("Start"));
		Host.Frames(40);
		StageManager stage = UnityEngine.Object.FindObjectOfType<StageManager>();
		Transform bird = GUI_Manager.Instance.player.transform;
		// Lifts the camera, clouds, enemies, coins and bird by 3500, telling the coin and enemy
		// managers of the move.
		Transform[] moved = new[] { Camera.main.transform, stage.managerCloud.transBG_CLOUDS }
			.Concat(UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name.StartsWith("Enemy") || r.name.StartsWith("Coin")).Select(r => r.transform)).ToArray();
		foreach (Transform t in moved.Append(bird))
		{
			t.position += new Vector3(0f, 3500f, 0f);
		}
		stage.managerCoin.OnStageParallelMove(3500f);
		stage.managerEnemy.OnStageParallelMove(3500f);
		Host.Frames(1);
		float[] before = moved.Select(t => t.position.y).ToArray();
		float birdBefore = bird.position.y;

		World.Call(stage, "UpdateEvery180s");
		// The shift moves every tracked object and the bird down by the same 8000.
		Assert.Equal(before.Select(y => y - 8000f), moved.Select(t => t.position.y), new FloatEquality());
		Assert.Equal(birdBefore - 8000f, bird.position.y, 0.01f);

		// Putting the bird 2.5 above the nearest enemy still scores, so scoring follows the
		// shifted positions.
		Transform next = moved.Where(t => t.name.StartsWith("Enemy") && t.position.y > bird.position.y).OrderBy(t => t.position.y).First();
		bird.position = new Vector3(bird.position.x, next.position.y + 2.5f, bird.position.z);
		string printed = World.Printed(() => Host.Frames(2));
		Assert.Contains("sound: score", printed);
	}

	class FloatEquality : System.Collections.Generic.IEqualityComparer<float>
	{
		public bool Equals(float a, float b)
		{
			return Math.Abs(a - b) < 0.01f;
		}

		public int GetHashCode(float value)
		{
			// Equal values must hash alike, and values within 0.01 of each other cannot be
			// bucketed safely, so all share one bucket.
			return 0;
		}
	}
}
