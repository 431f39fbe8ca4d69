/*
 * Keeps the VS match score across the scene reloads that separate rounds. The board's parent is
 * kept with DontDestroyOnLoad, and Awake decides whether the copy that arrives with a new scene
 * replaces Instance or is destroyed in its favour. StartNextRound sets a one-shot flag before
 * reloading, so the next Awake keeps the old board and its stars. Any other load replaces the
 * board, which starts scores from zero. OnRoundFinished gives the round winner a star; three stars
 * ends the match, and otherwise the next round loads after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_ScoreBoard_ForVsMode : MonoBehaviour
{
	public static GUI_ScoreBoard_ForVsMode Instance;

	public Player[] player = new Player[4];
	public Image[] a_Image_VsScoreP1;
	public Image[] a_Image_VsScoreP2;
	public Image[] a_Image_VsScoreP3;
	public Image[] a_Image_VsScoreP4;
	public Image image_WinnerCharacter;
	public Image image_WinnerHat;

	public Text text_WhoWins;
	public Text text_WhoWinsThisRound;
	public CP_FrameAnimation_ForGUI cp_FrameAnim_WinnerImageGUI;
	public GameObject gObjParent;
	public Animator anim_VsScoreBoard;
	public RectTransform[] rectTransform_VsCharacterScoreBoard = new RectTransform[4];

	Image[,] a_Image_VsScore;
	Animator[,] a_Animator_VsScore;
	int[] a_Score = new int[4];

	int iPlayerAmount;
	bool triggerDontDestroy;
	bool isInitialized;

	void Awake()
	{
		// This runs for every copy, including one that is destroyed a few lines later.
		gObjParent = transform.parent.gameObject;
		DontDestroyOnLoad(gObjParent);

		if (Instance == null)
		{
			Instance = this;
			gObjParent.SetActive(false);
		}
		else
		{
			// CanBeDestroy consumes the flag: it returns false once after StartNextRound, then
			// true for any later load.
			if (Instance.CanBeDestroy())
			{
				Destroy(Instance.gObjParent);
				Instance = this;
				gObjParent.SetActive(false);
			}
			else
			{
				Instance.ResetAnim();
				// This makes the kept board read the winner's sprites from the Player objects of
				// the newly loaded scene.
				Instance.player = player;
				Destroy(gObjParent);
			}
		}
	}

	public bool CanBeDestroy()
	{
		if (triggerDontDestroy)
		{
			triggerDontDestroy = false;
			return false;
		}

		return true;
	}

	void AddPlayerScore(int _playerID)
	{
		// Stars are capped at three, the score that ends the match.
		if(a_Score[_playerID] < 3)
		{
			a_Score[_playerID] ++;
		}
		// Only slots whose Image is still disabled get the ShowStar animation, so stars that are
		// already visible are not replayed.
		for (int i = 0; i < a_Score[_playerID]; i ++)
		{
			if (! a_Image_VsScore[_playerID, i].enabled)
			{
				a_Animator_VsScore[_playerID, i].enabled = true;
				a_Animator_VsScore[_playerID, i].Play("ShowStar");
			}
		}
	}

	void ResetAnim()
	{
		anim_VsScoreBoard.Play("Empty");
		// After 0.31 s the whole board is hidden again.
		Invoke("On300msOf_ResetAnim", .31f);
	}

	void On300msOf_ResetAnim()
	{
		gObjParent.SetActive(false);
	}

	public bool IsGameOver()
	{
		// Only the first iPlayerAmount slots are checked; any one of them at three means the match
		// is over.
		for (int i = 0; i < iPlayerAmount; i ++)
		{
			if (a_Score[i] == 3)
			{
				return true;
			}
		}

		return false;
	}

	public bool OnRoundFinished(int _winnerPlayerID)
	{
		gObjParent.SetActive(true);
		int _winnerScore = 0;

		// -1 is a draw: no star is added and _winnerScore stays 0, so the round-result branch
		// runs.
		if (_winnerPlayerID >= 0)
		{
			AddPlayerScore(_winnerPlayerID);
			_winnerScore = a_Score[_winnerPlayerID];
		}

		// Win !!!
		if (_winnerScore == 3)
		{
			switch (_winnerPlayerID) {
			case 0:
				text_WhoWins.text = "<color=#ff7559>Player 1</color> Wins!";
				break;
			case 1:
				text_WhoWins.text = "<color=#59c7ff>Player 2</color> Wins!";
				break;
			case 2:
				text_WhoWins.text = "<color=#ffe259>Player 3</color> Wins!";
				break;
			case 3:
				text_WhoWins.text = "<color=#8fff59>Player 4</color> Wins!";
				break;
			default:
				break;
			}

			// The winner board animates that player's frame sprites and copies the hat sprite
			// currently on the player's hat renderer.
			cp_FrameAnim_WinnerImageGUI.Initialize(image_WinnerCharacter, player[_winnerPlayerID].sprite_PlayerFrame);
			image_WinnerCharacter.sprite = player[_winnerPlayerID].sprite_PlayerFrame[0];
			image_WinnerCharacter.SetNativeSize();
			image_WinnerHat.sprite = player[_winnerPlayerID].spriteRenderer_Hat.sprite;
			Sound_Helper.Instance.MakeSound_whoosh();
			anim_VsScoreBoard.Play("ShowWinnerBoard");

			// The game is over!
			return true;
		}
		// Not Win....
		else
		{
			switch (_winnerPlayerID) 
			{
				case -1:
					text_WhoWinsThisRound.text = "Draw!";
					break;
				case 0:
					text_WhoWinsThisRound.text = "<color=#ff7559>Player 1</color> Wins!";
					break;
				case 1:
					text_WhoWinsThisRound.text = "<color=#59c7ff>Player 2</color> Wins!";
					break;
				case 2:
					text_WhoWinsThisRound.text = "<color=#ffe259>Player 3</color> Wins!";
					break;
				case 3:
					text_WhoWinsThisRound.text = "<color=#8fff59>Player 4</color> Wins!";
					break;
				default:
					break;
			}
			anim_VsScoreBoard.Play("ShowRoundWinner");
			// The board loads the next round itself; the GUI manager acts only when this method
			// returns true.
			Invoke("StartNextRound", 2f);
		}

		// The game isn't over.
		return false;
	}

	void StartNextRound()
	{
		// Set just before the reload so that the board arriving with the scene defers to this one
		// in Awake.
		triggerDontDestroy = true;
		SceneLoader.Instance.FadeAndLoadScene("MultiplayerMode");
	}

	public void Initialize(int _playerAmount)
	{
		// Later rounds reuse this surviving instance, so layout and grids are built once per
		// match; a replacing board starts uninitialized.
		if (isInitialized)
		{
			return;
		}
		isInitialized = true;

		iPlayerAmount = _playerAmount;

		// With two or three players the used columns are spread out and the rest hidden; four
		// keeps the authored layout.
		switch (iPlayerAmount)
		{
		case 2:
			rectTransform_VsCharacterScoreBoard[0].anchoredPosition = 
				new Vector2(34, rectTransform_VsCharacterScoreBoard[0].anchoredPosition.y);
			rectTransform_VsCharacterScoreBoard[1].anchoredPosition = 
				new Vector2(111, rectTransform_VsCharacterScoreBoard[1].anchoredPosition.y);

			rectTransform_VsCharacterScoreBoard[2].gameObject.SetActive(false);
			rectTransform_VsCharacterScoreBoard[3].gameObject.SetActive(false);
			break;
		case 3:
			rectTransform_VsCharacterScoreBoard[0].anchoredPosition = 
				new Vector2(21, rectTransform_VsCharacterScoreBoard[0].anchoredPosition.y);
			rectTransform_VsCharacterScoreBoard[1].anchoredPosition = 
				new Vector2(72, rectTransform_VsCharacterScoreBoard[1].anchoredPosition.y);
			rectTransform_VsCharacterScoreBoard[2].anchoredPosition = 
				new Vector2(124, rectTransform_VsCharacterScoreBoard[2].anchoredPosition.y);

			rectTransform_VsCharacterScoreBoard[3].gameObject.SetActive(false);
			break;
		case 4:
			break;
		default:
			break;
		}

		// Rows are players 0–3 and columns are the three star slots; all four P arrays need at
		// least three entries, even when fewer players take part.
		a_Image_VsScore = new Image[,]
		{ 
			{a_Image_VsScoreP1[0], a_Image_VsScoreP1[1], a_Image_VsScoreP1[2]},
			{a_Image_VsScoreP2[0], a_Image_VsScoreP2[1], a_Image_VsScoreP2[2]},
			{a_Image_VsScoreP3[0], a_Image_VsScoreP3[1], a_Image_VsScoreP3[2]},
			{a_Image_VsScoreP4[0], a_Image_VsScoreP4[1], a_Image_VsScoreP4[2]}
		};

		a_Animator_VsScore = new Animator[,]
		{ 
			{a_Image_VsScoreP1[0].GetComponent<Animator>(), a_Image_VsScoreP1[1].GetComponent<Animator>(), a_Image_VsScoreP1[2].GetComponent<Animator>()},
			{a_Image_VsScoreP2[0].GetComponent<Animator>(), a_Image_VsScoreP2[1].GetComponent<Animator>(), a_Image_VsScoreP2[2].GetComponent<Animator>()},
			{a_Image_VsScoreP3[0].GetComponent<Animator>(), a_Image_VsScoreP3[1].GetComponent<Animator>(), a_Image_VsScoreP3[2].GetComponent<Animator>()},
			{a_Image_VsScoreP4[0].GetComponent<Animator>(), a_Image_VsScoreP4[1].GetComponent<Animator>(), a_Image_VsScoreP4[2].GetComponent<Animator>()}
		};
	}

}
