/*
 * Drives the solo-mode screen: the start menu, the start of a run, score display, and the
 * game-over sequence. A static first-play flag survives scene reloads. The first launch shows the
 * logo and menu and waits for Start. A replay reloads the stage scene and begins play at once,
 * except for one launch that shows a rate-us window instead. Game-over events from EventHelper
 * switch the screen to the scoreboard and menu. Each 0.37-second Invoke finishes the transition
 * after its animation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GUI_Manager : GUIManagerBase
{
    public static GUI_Manager Instance;
    public EventSystem eventSystem;
    public PowerBar powerBar;
    public GUI_ScoreBoard gui_ScoreBoard;
    public TapToGo tapToGo;
    public MainButtonsSolo mainButtons;
    public CoinBoard coinBoard;
    public GameObject image_Logo_Obj;
    public Animator image_Logo_Anim;
    public GameObject image_Score_obj;
    public GameObject obj_Image_PowerBar;
    public Player player;
    public SoloModeController _controller;

    // ---- Tools ---- //
    public Sprite[] sprite_Num = new Sprite[10];
    public Image[] image_Score = new Image[5];

    // ---- Score ----
    private Code codeScore = new Code(10000);
    private int[] _aNum = new int[5];
    private Vector2 _pos = new Vector2(0, -10);

    public static bool _IS_FIRST_PLAY = true;

    private void Awake()
    {
        Instance = this;
        // Removes a scoreboard left over from versus mode so it does not overlap this screen.
        if (GUI_ScoreBoard_ForVsMode.Instance != null)
        {
            Destroy(GUI_ScoreBoard_ForVsMode.Instance.gObjParent);
        }
    }

    private void Start()
    {
        EventHelper.Instance.Event_GameOver_Solo += OnEvent_GameOver;
        EventHelper.Instance.EventGameOver_ForGUIManager += GameOver;

        gui_ScoreBoard.Initialize(true);
        powerBar.Initialize_OnStart();
        coinBoard.Initialize_OnStart();
        mainButtons.Initialize_OnStart();

        if (_IS_FIRST_PLAY)
        {
            coinBoard.Print();
            mainButtons.AppearDirectly();
        }
        else
        {
            Destroy(image_Logo_Obj);
            coinBoard.SetAction_DisappearDirectly();

            // Counts replays in PlayerPrefs. Replays below 120 start play at once. The replay that
            // finds exactly 120 opens the rate-us window without starting play. Later replays
            // start play at once, because the counter stops at 121.
            int tmpCounter = PlayerPrefs.GetInt("WindowPleaseRateUs_Counter", 0);
            if (tmpCounter < 120)
            {
                PlayerPrefs.SetInt("WindowPleaseRateUs_Counter", ++tmpCounter);
                StartGame();
            }
            else if (tmpCounter == 120)
            {
                PlayerPrefs.SetInt("WindowPleaseRateUs_Counter", ++tmpCounter);
                WindowHelper.Instance.CreatWindow_PleaseRateUs();
            }
            else
            {
                StartGame();
            }
        }
    }

    public void PrintScore(int _score)
    {
        // Splits the score into its five lowest decimal digits, lowest first, so parts of a score
        // of 100000 or more are lost. The highest nonzero digit sets how many images are shown,
        // with at least one, so 0 shows as "0".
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
        else
        {
            if (_aNum[3] != 0)
            {
                digit = 4;
            }
            else
            {
                if (_aNum[2] != 0)
                {
                    digit = 3;
                }
                else
                {
                    if (_aNum[1] != 0)
                    {
                        digit = 2;
                    }
                    else
                    {
                        digit = 1;
                    }
                }
            }
        }

        // Width adds 5 for a "1" and 8 for any other digit to a start of -1. For a score of 120 it
        // becomes -1-5-8-8 = -22, so the first digit image sits at x = floor(-11) = -11.
        float width = -1f;

        for (int i = 0; i < image_Score.Length; i++)
        {
            if (i < digit)
            {
                // Images run from the most significant digit, so image i shows digit index
                // digit-1-i.
                int num = _aNum[digit - 1 - i];
                image_Score[i].enabled = true;
                image_Score[i].sprite = sprite_Num[num];
                image_Score[i].SetNativeSize();

                if (num == 1)
                {
                    width -= 5f;
                }
                else
                {
                    width -= 8f;
                }
            }
            else
            {
                image_Score[i].enabled = false;
            }
        }

        _pos.x = Mathf.Floor(width / 2f);
        image_Score[0].rectTransform.anchoredPosition = _pos;
    }

    public void StartGame()
    {
        // UI input is turned off during play and turned back on by the game-over event.
        eventSystem.enabled = false;
        PrintScore(codeScore.GetValue());
        player.iState = 1;
        image_Score_obj.SetActive(true);
        obj_Image_PowerBar.SetActive(true);
        tapToGo.Show();

        // Hides the menu and coin board and enables tap input once the start animation has had
        // time to play.
        Invoke("On333msOf_StartGame", 0.37f);
    }

    private void OnEvent_GameOver()
    {
        eventSystem.enabled = true;
        // Stopping the power bar here keeps it from draining on the game-over screen.
        powerBar.StopReduce();
    }

    private void GameOver()
    {
        coinBoard.SetAction_Appear();
        coinBoard.PrintAndSave();
        image_Score_obj.SetActive(false);
        obj_Image_PowerBar.SetActive(false);
        gui_ScoreBoard.gObj.SetActive(true);
        gui_ScoreBoard.Print(codeScore);
        mainButtons.Appear();
        Invoke("On333msOf_GameOver", 0.37f);
    }

    private void On333msOf_StartGame()
    {
        _controller.On333msOfStartGame();
        tapToGo.On333msOf_StartGame();
        mainButtons.On333msOf_Disappear();
        coinBoard.On333msOf_Disappear();
    }

    private void On333msOf_GameOver()
    {
        mainButtons.On333msOf_Appear();
        coinBoard.On333msOf_Appear();
        // Turning the scoreboard animator off after its animation keeps it from running on.
        gui_ScoreBoard.anim_ScoreBoard.enabled = false;
    }

    public void OnButtonStartClick()
    {
        Sound_Helper.Instance.MakeSound_button_click();
        mainButtons.SetInteractable(false);

        // On first play the run starts in this scene after the logo and menu animate out. Later
        // presses go through the replay ad check and reload the stage scene, whose Start begins
        // play.
        if (_IS_FIRST_PLAY)
        {
            _IS_FIRST_PLAY = false;
            Sound_Helper.Instance.MakeSound_whoosh();
            mainButtons.Disappear();
            image_Logo_Anim.enabled = true;
            Destroy(image_Logo_Obj, 0.5f);
            coinBoard.SetAction_Disappear();
            StartGame();
        }
        else
        {
            MyPluginsManager.Instance.OnReplayGame(_isSoloMode:true);
            SceneLoader.Instance.FadeAndLoadScene("stage_1");
        }
    }

    public override void AddScore()
    {
        codeScore.AddOne();
        int tmpScore = codeScore.GetValue();
        Sound_Helper.Instance.MakeSound_score();
        PrintScore(tmpScore);

        // Every tenth point raises the power bar's drain speed, for example at scores 10, 20 and
        // 30.
        if (tmpScore % 10 == 0)
        {
            powerBar.SpeedUp();
        }
    }

    public override void AddCoin()
    {
        coinBoard.codeCoin.AddOne();
    }
}
