/*
 * Drives the versus mode in this process and reads the scripts' fields directly. It checks who
 * wins a round or draws, and how the score board's stars count and animate. It checks that a saved
 * player count outside two to four is clamped everywhere it is used, and how skins step past
 * locked ones. Round starts the game, opens Multiplayer, presses Start after 60 frames and returns
 * the PlayerManager 30 frames later.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MultiplayerRuleTests
{
	/// <summary>The versus scene in this process, with that many players saved, at the start of a round.</summary>
	static PlayerManager Round(int players)
	{
		World.Fresh();
		PlayerPrefs.SetInt("Mutiplayer_Player_AMOUNT", players);
		// With this flag saved, the Multiplayer click leads straight to the Start button rather
		// than the settings panel.
		PlayerPrefs.SetInt("HasMultiplayerModeBeenPlayed", 1);
		World.StartGame();
		Host.Click(World.Find("Multiplayer"));
		Host.Frames(60);
		Host.Click(World.Find("Start"));
		Host.Frames(30);
		return Object.FindObjectOfType<PlayerManager>();
	}

	static void Die(PlayerManager manager, int player)
	{
		manager.player[player].OnCollision_P2E_Die();
		manager.OnPlayerDie();
	}

	[Fact]
	public void TheLastOneStandingWinsAndNoneLeftIsADraw()
	{
		PlayerManager three = Round(3);
		// Player 1 falls past the screen bottom onto an enemy: one death, and the round goes on.
		Transform enemy = Object.FindObjectsOfType<SpriteRenderer>().First(r => r.name.StartsWith("Enemy")).transform;
		// Moving Player 1 and an enemy 30 units below the camera leaves two alive after one frame,
		// and iWinnerPlayerID stays 0.
		enemy.position = three.player[0].transform.position = Camera.main.transform.position - new Vector3(0f, 30f, 0f);
		Host.Frames(1);
		Assert.Equal(2, World.Field<int>(three, "iAlivePlayerCount"));
		Assert.Equal(0, World.Field<int>(GUI_Manager_ForMultiPlayer.Instance, "iWinnerPlayerID"));
		// With Player 3 (index 2) down as well, Player 2's index, 1, becomes iWinnerPlayerID, and
		// 120 frames later the round text names Player 2.
		Die(three, 2);
		Assert.Equal(1, World.Field<int>(GUI_Manager_ForMultiPlayer.Instance, "iWinnerPlayerID"));
		Host.Frames(120);
		Assert.Equal("<color=#59c7ff>Player 2</color> Wins!", GUI_ScoreBoard_ForVsMode.Instance.text_WhoWinsThisRound.text);

		PlayerManager two = Round(2);
		// Both players dying gives a draw, and no star is lit for either of them.
		Die(two, 0);
		Die(two, 1);
		Host.Frames(120);
		Assert.Equal("Draw!", GUI_ScoreBoard_ForVsMode.Instance.text_WhoWinsThisRound.text);
		Assert.DoesNotContain(GUI_ScoreBoard_ForVsMode.Instance.a_Image_VsScoreP1.Concat(GUI_ScoreBoard_ForVsMode.Instance.a_Image_VsScoreP2), star => star.enabled);
	}

	[Fact]
	public void StarsStopAtThreeAndOnlyNewOnesAnimate()
	{
		Round(2);
		GUI_ScoreBoard_ForVsMode board = GUI_ScoreBoard_ForVsMode.Instance;
		Animator[] animators = board.a_Image_VsScoreP2.Select(s => s.GetComponent<Animator>()).ToArray();

		board.OnRoundFinished(1);
		Assert.Equal("ShowStar", animators[0].state);
		// Clearing the state shows whether a later call replays this star; it does not.
		animators[0].state = null;
		board.OnRoundFinished(1);
		Assert.Null(animators[0].state);
		Assert.Equal("ShowStar", animators[1].state);
		Assert.False(board.IsGameOver());

		// The third round won returns true and ends the game; a fourth win still returns true, but
		// the score stays 3.
		Assert.True(board.OnRoundFinished(1));
		Assert.True(board.IsGameOver());
		Assert.True(board.OnRoundFinished(1));
		Assert.Equal(3, World.Field<int[]>(board, "a_Score")[1]);
		Assert.Equal("<color=#59c7ff>Player 2</color> Wins!", board.text_WhoWins.text);
	}

	[Fact]
	public void ThePlayerCountIsClampedToTwoToFourWhereverItIsRead()
	{
		// A saved 0 is raised to 2 and a saved 7 lowered to 4. The players, the GUI count, the
		// pads, the saved value and the selectors must all agree.
		foreach (var (saved, players) in new[] { (0, 2), (7, 4) })
		{
			World.Fresh();
			PlayerPrefs.SetInt("Mutiplayer_Player_AMOUNT", saved);
			World.StartGame();
			Host.Click(World.Find("Multiplayer"));
			Host.Frames(60);

			Assert.Equal(players, Object.FindObjectOfType<PlayerManager>().player.Length);
			Assert.Equal(players, World.Field<int>(GUI_Manager_ForMultiPlayer.Instance, "iPlayerAmount"));
			GUI_Manager_ForMultiPlayer gui = GUI_Manager_ForMultiPlayer.Instance;
			Assert.Equal(players, gui.gameObj_ControllerBtn_2P.Concat(gui.gameObj_ControllerBtn_3P).Concat(gui.gameObj_ControllerBtn_4P).Count(pad => pad != null));
			Assert.Equal(players, PlayerPrefs.GetInt("Mutiplayer_Player_AMOUNT"));
			Assert.Equal(players, Object.FindObjectsOfType<Item_CharacterSelector>().Length);
		}
	}

	[Fact]
	public void SkinsStepBothWaysPastLockedOnesAndWrap()
	{
		World.Fresh();
		PlayerPrefs.SetInt("Is_Hat_Unlocked_2", 1);
		PlayerPrefs.SetInt("Is_Character_Unlocked_4", 1);
		World.StartGame();
		Host.Click(World.Find("Multiplayer"));
		Host.Frames(60);
		Image hat = World.Find("P2Hat").GetComponent<Image>();

		// From hat_0, Next skips the locked hat 1 to reach hat_2 and then wraps to hat_0; Prev
		// walks back the same way.
		foreach (var (button, sprite) in new[] { ("P2HatNext", "hat_2"), ("P2HatNext", "hat_0"), ("P2HatPrev", "hat_2"), ("P2HatPrev", "hat_0") })
		{
			Host.Click(World.Find(button));
			Assert.Equal(sprite, hat.sprite.name);
		}
		// Prev wraps to the unlocked character 4 and saves 4 under Active_Character_ID_2; Next
		// from there wraps to 0.
		Host.Click(World.Find("P2CharacterPrev"));
		Assert.Equal("bird4_0", World.Find("P2Character").GetComponent<Image>().sprite.name);
		Assert.Equal(4, PlayerPrefs.GetInt("Active_Character_ID_2"));
		Host.Click(World.Find("P2CharacterNext"));
		Assert.Equal(0, PlayerPrefs.GetInt("Active_Character_ID_2"));
	}
}
