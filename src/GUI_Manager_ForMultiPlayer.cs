/*
 * Drives the multiplayer screen. On start it reads the saved player count, clamped to 2–4, and
 * removes the controller buttons and score display that don't apply. It then either shows the main
 * buttons or, after a scene reload, starts the round at once. The static _IS_FIRST_PLAY flag
 * survives reloads: the first Start press animates the controller in and begins play, and later
 * presses reload MultiplayerMode so that Start takes the replay path. In VS mode, which Awake
 * always selects, VsGameOver hands the stored winner ID to the VS board and brings the buttons
 * back only once the match is decided.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Manager_ForMultiPlayer : GUIManagerBase
{
	/// <summary>
	/// Static, so it outlives scene loads; the first Start press clears it and every later
	/// instance's Start reads it.
	/// </summary>
	public static bool _IS_FIRST_PLAY = true;

	public static GUI_Manager_ForMultiPlayer Instance;
	public GameObject gameObj_ModeAndCharacterSettings;
	public GameObject gameObj_Score;
	public MainButtonsMultiplayer mainButtons;
	public ButtonExitVsMode buttonExitVsMode;

	public Image[] a_Image_CoopScore;
	public Sprite[] a_Sprite_Num;

	public GameObject[] gameObj_ControllerBtn_2P = new GameObject[2];
	public GameObject[] gameObj_ControllerBtn_3P = new GameObject[3];
	public GameObject[] gameObj_ControllerBtn_4P = new GameObject[4];

	public Animator anim_Controller;
	public GameObject gObj_Controller;

	public Player[] player = new Player[4];
	public GUI_ScoreBoard gui_ScoreBoard;

	/// <summary>
	/// Co-op score: AddScore increments it and PrintScore draws its GetValue().
	/// </summary>
	Code codeCoopScore = new Code(10000);
	/// <summary>
	/// Scratch digits for PrintScore, least significant first; only _pos.x is recomputed, and y
	/// stays -10.
	/// </summary>
	int[] _aNum = new int[5];
	Vector2 _pos = new Vector2(0f, -10);

	int iGameModeID;
	int iPlayerAmount;
	int iAlivePlayerAmount;
	int iWinnerPlayerID;

	int[] a_iVsScore;

	void Awake()
	{
		Instance = this;
		// VS mode
		iGameModeID = 1;
	}

	void Start()
	{
		if (iGameModeID == 1)
		{
			// The subscription is made only in VS mode, and it is the only way VsGameOver is
			// reached.
			EventHelper.Instance.EventGameOver_ForGUIManager += VsGameOver;
		}
		else
		{
		}

		// First time on play multiplayer mode
		if (PlayerPrefs.GetInt("HasMultiplayerModeBeenPlayed") == 0)
		{
			gameObj_ModeAndCharacterSettings.SetActive(true);
		}

		// This is the key ModeAndCharacterSettings writes; clamping here means
		// InitializeController always lands on one of its three cases.
		iPlayerAmount = PlayerPrefs.GetInt("Mutiplayer_Player_AMOUNT", 2);
		if (iPlayerAmount < 2)
		{
			iPlayerAmount = 2;
		}
		else if (iPlayerAmount > 4)
		{
			iPlayerAmount = 4;
		}
		InitializeController();
		InitializeScoreBoard();
		mainButtons.Initialize_OnStart();

		if (_IS_FIRST_PLAY)
		{
			Destroy(buttonExitVsMode.gObj);
			mainButtons.AppearDirectly();
		}
		else
		{
			if (iGameModeID == 0)
			{
				Destroy(buttonExitVsMode.gObj);
			}
			else
			{
				buttonExitVsMode.Initialize_OnStart();
			}
			gObj_Controller.SetActive(true);
			anim_Controller.SetTrigger("Directly_Appear");
			// Replay path: the reloaded scene skips the menu and starts the next round with the
			// controller already shown.
			StartGame();
		}
	}

	public int GetGameModeID()
	{
		return iGameModeID;
	}

	public bool IsVsMode()
	{
		return iGameModeID == 1;
	}

	/// <summary>
	/// This has to be called before the game-over event fires, because VsGameOver passes on
	/// whatever value is stored; the board shows -1 as a draw.
	/// </summary>
	public void SetWinnerPlayerID(int _winnerPlayerID)
	{
		iWinnerPlayerID = _winnerPlayerID;
	}

	void StartGame()
	{
		if (iGameModeID == 0)
		{
			PrintScore(codeCoopScore.GetValue());
			a_Image_CoopScore[0].gameObject.SetActive(true);
		}
		for (int i = 0; i < iPlayerAmount; i ++)
		{
			// Only players 0 to iPlayerAmount-1 are set to state 1; the rest keep their state.
			player[i].iState = 1;
		}
		Invoke("On333msOf_StartGame", .37f);
	}

	void VsGameOver()
	{
		// This returns true only when the winner reaches three stars; otherwise the board reloads
		// the scene for the next round and the buttons stay hidden.
		if (GUI_ScoreBoard_ForVsMode.Instance.OnRoundFinished(iWinnerPlayerID))
		{
			mainButtons.Appear();
			anim_Controller.enabled = true;
			anim_Controller.SetTrigger("Disappear");
			Invoke("On333msOf_GameOver", .37f);
		}
	}

	void On333msOf_StartGame()
	{		
		mainButtons.On333msOf_Disappear();
		anim_Controller.enabled = false;
	}

	void On333msOf_GameOver()
	{
		mainButtons.On333msOf_Appear();
		gObj_Controller.SetActive(false);
	}

	public void ButtonOnClick_Start()
	{
		Sound_Helper.Instance.MakeSound_button_click();
		mainButtons.SetInteractable(false);

		if (_IS_FIRST_PLAY)
		{
			_IS_FIRST_PLAY = false;
			Sound_Helper.Instance.MakeSound_whoosh();
			mainButtons.Disappear();
			gObj_Controller.SetActive(true);
			anim_Controller.SetTrigger("Appear");
			StartGame();
		}
		else
		{
			MyPluginsManager.Instance.OnReplayGame(false);
			SceneLoader.Instance.FadeAndLoadScene("MultiplayerMode");
		}
	}

	/// <summary>
	/// Draws the number with digit sprites, most significant digit in image 0; leading zeros are
	/// hidden and only the lowest five digits fit. Each "1" shifts by 5 and any other digit by 8,
	/// and image 0 moves left by half the total, floored. Example: 120 gives 1,2,0, offset -1-5-8-8
	/// = -22, so x = -11.
	/// </summary>
	public void PrintScore(int _score)
	{
		_aNum[0] = (_score / 1) % 10;
		_aNum[1] = (_score / 10) % 10;
		_aNum[2] = (_score / 100) % 10;
		_aNum[3] = (_score / 1000) % 10;
		_aNum[4] = (_score / 10000) % 10;

		int digit;
		if (_aNum[4] != 0)
		{
			digit = 5;
		}
		else if (_aNum[3] != 0)
		{
			digit = 4;
		}
		else if (_aNum[2] != 0)
		{
			digit = 3;
		}
		else if (_aNum[1] != 0)
		{
			digit = 2;
		}
		else
		{
			digit = 1;
		}

		float _offset = -1;
		int _GUINum;
		for (int i = 0; i < a_Image_CoopScore.Length; i++)
		{
			if (i < digit)
			{
				_GUINum = _aNum[digit - 1 - i];
				a_Image_CoopScore[i].enabled = true;
				a_Image_CoopScore[i].sprite = a_Sprite_Num[_GUINum];
				a_Image_CoopScore[i].SetNativeSize();

				if (_GUINum == 1)
				{
					_offset -= 5f;
				}
				else
				{
					_offset -= 8f;
				}
			}
			else
			{
				a_Image_CoopScore[i].enabled = false;
			}
		}

		_pos.x = Mathf.Floor(_offset / 2f);
		a_Image_CoopScore[0].rectTransform.anchoredPosition = _pos;
	}

	/// <summary>
	/// Keeps only the button set that matches the player count by destroying the other two; because
	/// of the clamp in Start, the default branch is never hit.
	/// </summary>
	void InitializeController()
	{
		int i = 0;
		switch (iPlayerAmount)
		{
		case 2:
			for (i = 0; i < 3; i ++)
			{
				Destroy(gameObj_ControllerBtn_3P[i]);
			}

			for (i = 0; i < 4; i ++)
			{
				Destroy(gameObj_ControllerBtn_4P[i]);
			}
			break;
		case 3:
			for (i = 0; i < 2; i ++)
			{
				Destroy(gameObj_ControllerBtn_2P[i]);
			}

			for (i = 0; i < 4; i ++)
			{
				Destroy(gameObj_ControllerBtn_4P[i]);
			}
			break;
		case 4:
			for (i = 0; i < 2; i ++)
			{
				Destroy(gameObj_ControllerBtn_2P[i]);
			}

			for (i = 0; i < 3; i ++)
			{
				Destroy(gameObj_ControllerBtn_3P[i]);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// VS mode removes the co-op score objects and sets up the persistent VS board. Otherwise the
	/// plain board is used and the VS board's parent is destroyed.
	/// </summary>
	void InitializeScoreBoard()
	{
		if (iGameModeID == 1)
		{
			Destroy(gameObj_Score);
			Destroy(gui_ScoreBoard.gObj);
			GUI_ScoreBoard_ForVsMode.Instance.Initialize(iPlayerAmount);
		}
		else
		{
			gui_ScoreBoard.Initialize(false);
			Destroy(GUI_ScoreBoard_ForVsMode.Instance.gObjParent);
		}
	}

	/// <summary>
	/// Co-op scoring: counts one point, plays the sound and redraws the digits.
	/// </summary>
	public override void AddScore()
	{
		codeCoopScore.AddOne();
		Sound_Helper.Instance.MakeSound_score();
		PrintScore(codeCoopScore.GetValue());
	}

	public override void AddCoin()
	{
	}
}
