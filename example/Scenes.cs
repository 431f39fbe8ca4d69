// The scenes and prefabs the game's scripts expect, as the editor would have saved them: each
// builder creates the objects its scripts reach and sets every field a script reads. Art is a
// blank placeholder sprite named for what it shows, and each sound a blank clip.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code when its registered builder runs. The static fields below carry state
/// between the helpers of a single build, and between builds.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Caches sprites by name, so the first request fixes a sprite's size. For example, Img asks
	/// without a size (64 by 64). If "bird0_0" is first made through Img, it stays 64 by 64 even
	/// when CharacterFrames later asks for 120 by 120.
	/// </summary>
	static readonly System.Collections.Generic.Dictionary<string, Sprite> art = new System.Collections.Generic.Dictionary<string, Sprite>();
	/// <summary>
	/// These prefabs are made once by MakePrefabs and reused by every later scene.
	/// </summary>
	static GameObject enemyPrefab, cloudPrefab, coinPrefab, featherPrefab, pluginsPrefab;
	static GameObject windowPrefab, iapWindowPrefab, rateUsWindowPrefab;
	/// <summary>
	/// cameraTransform, eventSystem and loader are overwritten by each Common call. Stage reads
	/// cameraTransform, Stage1 reads eventSystem and CharacterSelector reads loader, so each
	/// builder must call Common first.
	/// </summary>
	static Transform cameraTransform;
	static EventSystem eventSystem;
	static SceneLoader loader;

	/// <summary>
	/// Each name here is the key passed to Host.AddScene. Program starts the game at "Loading".
	/// </summary>
	public static void Register()
	{
		Host.AddScene("Loading", Loading);
		Host.AddScene("stage_1", Stage1);
		Host.AddScene("MultiplayerMode", Multiplayer);
		Host.AddScene("CharacterSelector", CharacterSelector);
		Host.AddScene("Settings", Settings);
	}

	static void Loading()
	{
		RectTransform canvas = Common();
		LoadingSceneManager manager = Add<LoadingSceneManager>("LoadingSceneManager");
		manager.imageCanvas = Img("Background", canvas, "background_white");
		manager.imageLogo = Img("Logo", canvas, "logo_company");
	}

	static void Stage1()
	{
		RectTransform canvas = Common();
		// With a count of 1, Stage makes a single player named "Player" at x 0.
		Player player = Stage(1)[0];
		GameObject gui = Ui("GUI", canvas).gameObject;
		GUI_Manager manager = gui.AddComponent<GUI_Manager>();
		manager.eventSystem = eventSystem;
		manager.player = player;
		// Digit sprites are indexed by the digit they show, so sprite_Num[7] is "num_7".
		manager.sprite_Num = Digits();

		Image logo = Img("Logo", canvas, "logo", 0, 500);
		manager.image_Logo_Obj = logo.gameObject;
		// Animators built by Anim(..., false) start disabled.
		manager.image_Logo_Anim = Anim(logo.gameObject, false);

		RectTransform score = Ui("Score", canvas, 0, 700, active: false);
		manager.image_Score_obj = score.gameObject;
		// Five score digits, 8 apart (x 0, 8, ..., 32). They have no sprite yet, so digits can be
		// assigned later.
		manager.image_Score = Enumerable.Range(0, 5).Select(i => Img("Score" + i, score, null, i * 8, 0)).ToArray();

		SoloModeController controller = gui.AddComponent<SoloModeController>();
		controller.player = player;
		controller.canFly = true;
		manager._controller = controller;

		// The power bar starts inactive, and its value image is a child of it, so both are hidden
		// together.
		RectTransform bar = Img("PowerBar", canvas, "power_bar", 0, 640, active: false).rectTransform;
		PowerBar power = gui.AddComponent<PowerBar>();
		power.rectTransform_PowerBarValue = Img("PowerBarValue", bar, "power_bar_value").rectTransform;
		power.controller = controller;
		power.imageSpeedUp = Img("SpeedUp", canvas, "speed_up", 0, 560, enabled: false);
		power.anim_SpeedUp = Anim(power.imageSpeedUp.gameObject, false);
		manager.powerBar = power;
		manager.obj_Image_PowerBar = bar.gameObject;

		Image hint = Img("TapToGo", canvas, "tap_to_go", 0, -200, enabled: false);
		TapToGo tapToGo = hint.gameObject.AddComponent<TapToGo>();
		tapToGo.image = hint;
		tapToGo.animator = Anim(hint.gameObject, false);
		tapToGo.gObj = hint.gameObject;
		tapToGo.player = player;
		manager.tapToGo = tapToGo;

		RectTransform menu = Ui("MainButtons", canvas, 0, -600);
		MainButtonsSolo buttons = menu.gameObject.AddComponent<MainButtonsSolo>();
		buttons.animator = Anim(menu.gameObject, false);
		buttons.gObj = menu.gameObject;
		buttons.rectTrans = menu;
		buttons.buttonStart = Btn("Start", menu, 0, 0);
		buttons.buttonLeaderboard = Btn("Leaderboard", menu, 200, 0);
		buttons.buttonMenu = Btn("Menu", menu, -200, 0);
		// The menu items hang under their own object, each 100 above the last, so one disabled
		// animator covers the whole list.
		RectTransform items = Ui("MenuItems", menu, -200, 120);
		buttons.animatorButtonMenu = Anim(items.gameObject, false);
		buttons.buttonMenuItem_Background = Btn("MenuBackground", items, 0, 0);
		buttons.buttonMenuItem_Characters = Btn("Characters", items, 0, 100);
		buttons.buttonMenuItem_Multiplayer = Btn("Multiplayer", items, 0, 200);
		buttons.buttonMenuItem_Settings = Btn("Settings", items, 0, 300);
		buttons.buttonMenuItem_NoAds = Btn("NoAds", items, 0, 400);
		buttons.buttonMenuItem_Achievement = Btn("Achievements", items, 0, 500);
		manager.mainButtons = buttons;

		RectTransform coins = Ui("CoinBoard", canvas, 400, 900);
		CoinBoard coinBoard = coins.gameObject.AddComponent<CoinBoard>();
		coinBoard.animator = Anim(coins.gameObject, false);
		coinBoard.gObj = coins.gameObject;
		coinBoard.rectTrans = coins;
		// Eight coin digits run leftwards: x 0, -8, ..., -56. All start disabled.
		coinBoard.a_ImageCoin = Enumerable.Range(0, 8).Select(i => Img("Coin" + i, coins, null, -i * 8, 0, enabled: false)).ToArray();
		coinBoard.a_SpriteNumber = Digits();
		coinBoard.buttonIAP = Btn("BuyCoins", coins, -100, 0);
		manager.coinBoard = coinBoard;

		// The board starts inactive, but its animator is enabled, unlike most others here.
		RectTransform board = Ui("ScoreBoard", canvas, 0, 100, active: false);
		GUI_ScoreBoard scoreBoard = gui.AddComponent<GUI_ScoreBoard>();
		scoreBoard.gObj = board.gameObject;
		scoreBoard.anim_ScoreBoard = Anim(board.gameObject, true);
		// Score digits go right to left from x 100 (100, 92, ..., 68). The score row is at y 40
		// and the best-score row at y -40.
		scoreBoard.a_Image_Score = Enumerable.Range(0, 5).Select(i => Img("BoardScore" + i, board, null, 100 - i * 8, 40, enabled: false)).ToArray();
		scoreBoard.a_Image_BestScore = Enumerable.Range(0, 5).Select(i => Img("BoardBest" + i, board, null, 100 - i * 8, -40, enabled: false)).ToArray();
		scoreBoard.a_Sprite_Number = Digits();
		scoreBoard.image_Medal = Img("Medal", board, null, -80, 0);
		// Medal sprites pair with medal_Score by index: bronze 10, silver 20, gold 30, platinum
		// 40.
		scoreBoard.sprite_Medal = new[] { Art("medal_bronze"), Art("medal_silver"), Art("medal_gold"), Art("medal_platinum") };
		scoreBoard.medal_Score = new[] { 10, 20, 30, 40 };
		scoreBoard.image_NewBestLabel = Img("NewBest", board, "new_best", 60, 0, enabled: false);
		scoreBoard.anim_NewBestLabel = Anim(scoreBoard.image_NewBestLabel.gameObject, false);
		scoreBoard.obj_MedalGlint = Img("MedalGlint", board, "medal_glint", -80, 0, active: false).gameObject;
		scoreBoard.buttonShare = Btn("Share", board, 0, -120);
		manager.gui_ScoreBoard = scoreBoard;
	}

	static void Multiplayer()
	{
		RectTransform canvas = Common();
		// Four players, so the versus and co-op code always has four Player objects, whatever the
		// number actually playing.
		Player[] players = Stage(4);
		GameObject gui = Ui("GUI", canvas).gameObject;
		GUI_Manager_ForMultiPlayer manager = gui.AddComponent<GUI_Manager_ForMultiPlayer>();
		manager.player = players;
		RectTransform score = Ui("CoopScore", canvas, 0, 700);
		manager.gameObj_Score = score.gameObject;
		manager.a_Image_CoopScore = Enumerable.Range(0, 5).Select(i => Img("CoopScore" + i, score, null, i * 8, 0, enabled: false)).ToArray();
		manager.a_Sprite_Num = Digits();
		manager.gui_ScoreBoard = gui.AddComponent<GUI_ScoreBoard>();
		// The co-op score board gets only an empty inactive object as gObj.
		manager.gui_ScoreBoard.gObj = Ui("CoopScoreBoard", canvas, active: false).gameObject;

		RectTransform pads = Ui("Controller", canvas, 0, -800, active: false);
		manager.gObj_Controller = pads.gameObject;
		manager.anim_Controller = Anim(pads.gameObject, true);
		// Three pad sets for 2, 3 and 4 players share one parent. Pad i of each set calls
		// SetTriggerControllerClick_True on players[i].
		manager.gameObj_ControllerBtn_2P = Pads(2, pads, players);
		manager.gameObj_ControllerBtn_3P = Pads(3, pads, players);
		manager.gameObj_ControllerBtn_4P = Pads(4, pads, players);

		RectTransform panel = Ui("ModeAndCharacterSettings", canvas, active: false);
		manager.gameObj_ModeAndCharacterSettings = panel.gameObject;
		ModeAndCharacterSettings settings = panel.gameObject.AddComponent<ModeAndCharacterSettings>();
		settings.rectTransform_AddAndRemoveCharacter = Ui("AddAndRemovePlayer", panel, -76, -300);
		settings.btn_AddCharacter = Btn("AddPlayer", settings.rectTransform_AddAndRemoveCharacter, 0, 40);
		settings.btn_RemoveCharacter = Btn("RemovePlayer", settings.rectTransform_AddAndRemoveCharacter, 0, -40);
		settings.btn_Confirm = Btn("Confirm", panel, 0, -500);
		Value_Skin skin = players[0].playerManager.GetComponent<Value_Skin>();
		// Player ids run 1 to 4, so panels sit at x -480 + 160·id: -320, -160, 0, 160.
		settings.gameObj_CharacterSelectorPanel = Enumerable.Range(1, 4).Select(id =>
		{
			string p = "P" + id;
			RectTransform item = Ui(p + "Panel", panel, -480 + id * 160, 0);
			Item_CharacterSelector selector = item.gameObject.AddComponent<Item_CharacterSelector>();
			selector.value_Skin = skin;
			selector.iPlayerID = id;
			selector.image_Hat = Img(p + "Hat", item, null, 0, 60);
			selector.image_Character = Img(p + "Character", item, null, 0, 0);
			selector.a_Button_ChangeHat = new[] { Btn(p + "HatPrev", item, -60, 60), Btn(p + "HatNext", item, 60, 60) };
			selector.a_Button_ChangeCharacter = new[] { Btn(p + "CharacterPrev", item, -60, 0), Btn(p + "CharacterNext", item, 60, 0) };
			return item.gameObject;
		}).ToArray();
		RectTransform mode = Ui("ModeSelector", panel, 0, 300);
		Item_ModeSelector modeSelector = mode.gameObject.AddComponent<Item_ModeSelector>();
		modeSelector.image_ModeImage = Img("Mode", mode, null);
		// Mode sprites pair with the mode index: 0 co-op, 1 versus.
		modeSelector.a_Sprite_ModeImage = new[] { Art("mode_coop"), Art("mode_versus") };
		modeSelector.a_Button_ChangeMultiplayerMode = new[] { Btn("ModePrev", mode, -100, 0), Btn("ModeNext", mode, 100, 0) };

		RectTransform menu = Ui("MainButtons", canvas, 0, -600);
		MainButtonsMultiplayer buttons = menu.gameObject.AddComponent<MainButtonsMultiplayer>();
		buttons.animator = Anim(menu.gameObject, false);
		buttons.gObj = menu.gameObject;
		buttons.rectTrans = menu;
		buttons.buttonStart = Btn("Start", menu, 0, 0);
		buttons.buttonExit = Btn("Exit", menu, 200, 0);
		buttons.buttonMenu = Btn("Menu", menu, -200, 0);
		buttons.gObjModeAndCharactersSettings = panel.gameObject;
		buttons.managerStage = players[0].playerManager.GetComponent<StageManager>();
		manager.mainButtons = buttons;

		Button exitRound = Btn("ExitVs", canvas, -450, 900);
		ButtonExitVsMode exit = exitRound.gameObject.AddComponent<ButtonExitVsMode>();
		exit.animator = Anim(exitRound.gameObject, false);
		exit.gObj = exitRound.gameObject;
		exit.player = players;
		exit.button = exitRound;
		manager.buttonExitVsMode = exit;

		// The versus board sits under a root parent, the object kept across the round reloads.
		RectTransform board = Ui("VsScoreBoard", Ui("VsBoard", null, 0, 200), 0, 0);
		GUI_ScoreBoard_ForVsMode vs = board.gameObject.AddComponent<GUI_ScoreBoard_ForVsMode>();
		vs.player = players;
		vs.anim_VsScoreBoard = Anim(board.gameObject, true);
		// One row per player, at x 50·id (50 to 200).
		vs.rectTransform_VsCharacterScoreBoard = Enumerable.Range(1, 4).Select(id => Img("VsP" + id, board, "vs_player" + id, 50 * id, 0).rectTransform).ToArray();
		// Three disabled stars per row, at y -30, -60, -90. Each star's "ShowStar" clip enables
		// its own image, because every lambda call captures its own local.
		Image[][] stars = vs.rectTransform_VsCharacterScoreBoard.Select((row, p) => Enumerable.Range(1, 3).Select(s =>
		{
			Image star = Img("P" + (p + 1) + "Star" + s, row, "star", 0, -30 * s, enabled: false);
			Host.AddClip(Anim(star.gameObject, false), "ShowStar", () => star.enabled = true);
			return star;
		}).ToArray()).ToArray();
		// stars[p] is player p+1's row, matching the order of vs.player.
		vs.a_Image_VsScoreP1 = stars[0];
		vs.a_Image_VsScoreP2 = stars[1];
		vs.a_Image_VsScoreP3 = stars[2];
		vs.a_Image_VsScoreP4 = stars[3];
		RectTransform round = Ui("RoundWinner", board, 0, 200, active: false);
		vs.text_WhoWinsThisRound = Txt("WhoWinsThisRound", round);
		RectTransform winner = Ui("MatchWinner", board, 0, 200, active: false);
		vs.text_WhoWins = Txt("WhoWins", winner);
		vs.image_WinnerCharacter = Img("WinnerCharacter", winner, null, 0, -100);
		vs.image_WinnerHat = Img("WinnerHat", winner, null, 0, -40);
		vs.cp_FrameAnim_WinnerImageGUI = board.gameObject.AddComponent<CP_FrameAnimation_ForGUI>();
		// The three clips keep the round-winner and match-winner panels exclusive: each shows at
		// most one of them.
		Host.AddClip(vs.anim_VsScoreBoard, "ShowRoundWinner", () => { round.gameObject.SetActive(true); winner.gameObject.SetActive(false); });
		Host.AddClip(vs.anim_VsScoreBoard, "ShowWinnerBoard", () => { round.gameObject.SetActive(false); winner.gameObject.SetActive(true); });
		Host.AddClip(vs.anim_VsScoreBoard, "Empty", () => { round.gameObject.SetActive(false); winner.gameObject.SetActive(false); });
	}

	static void CharacterSelector()
	{
		RectTransform canvas = Common();
		Characters_GUI_Manager manager = Ui("Shop", canvas).gameObject.AddComponent<Characters_GUI_Manager>();
		manager.buttonIAP = Btn("BuyCoins", canvas, 300, 900);
		manager.a_Image_Coin = Enumerable.Range(0, 8).Select(i => Img("Coin" + i, canvas, null, 450 - i * 8, 900, enabled: false)).ToArray();
		manager.a_Sprite_Number = Digits();
		// Both lists are 500 by 300. Item panels inside them step down 110 (characters) and 90
		// (hats).
		manager.rectTransScrollRect_Character = Ui("CharacterList", canvas, -270, 200, 500, 300);
		manager.rectTransScrollRect_Hat = Ui("HatList", canvas, 270, 200, 500, 300);
		manager.rectTransform_Heighlight = Img("Highlight", manager.rectTransScrollRect_Character, "highlight").rectTransform;
		manager.rectTransform_Heighlight_ForHat = Img("HatHighlight", manager.rectTransScrollRect_Hat, "highlight").rectTransform;
		// Prices are indexed by character id, so character 0 costs 0. The hat prices below work
		// the same way.
		int[] characterPrices = { 0, 100, 200, 300, 500 };
		manager.item_Character = Enumerable.Range(0, 5).Select(c =>
		{
			RectTransform panel = Ui("Character" + c, manager.rectTransScrollRect_Character, 0, -110 * c, 400, 100);
			ItemOfCharactersGUI item = panel.gameObject.AddComponent<ItemOfCharactersGUI>();
			item.charactersGUIManager = manager;
			item.rectTransform_ItemPanel = panel;
			item.image = Img("Character" + c + "Image", panel, "bird" + c + "_0", -100, 0);
			item.sprite_AnimFrame = Enumerable.Range(0, 3).Select(f => Art("bird" + c + "_" + f)).ToArray();
			item.iPrice = characterPrices[c];
			item.iCharacterID = c;
			// The buy and choose buttons are both created at the same spot, x 100, in each panel.
			item.button_BuyIt = Btn("BuyCharacter" + c, panel, 100, 0);
			item.button_Choose = Btn("ChooseCharacter" + c, panel, 100, 0);
			return item;
		}).ToArray();
		int[] hatPrices = { 0, 50, 100, 150 };
		manager.item_Hat = Enumerable.Range(0, 4).Select(h =>
		{
			RectTransform panel = Ui("Hat" + h, manager.rectTransScrollRect_Hat, 0, -90 * h, 400, 80);
			ItemOfHatsGUI item = panel.gameObject.AddComponent<ItemOfHatsGUI>();
			item.charactersGUIManager = manager;
			item.rectTransform_ItemPanel = panel;
			// The hat image is built but not stored on the item.
			Img("Hat" + h + "Image", panel, "hat_" + h, -100, 0);
			item.iPrice = hatPrices[h];
			item.iHatID = h;
			item.button_BuyIt = Btn("BuyHat" + h, panel, 100, 0);
			item.button_Choose = Btn("ChooseHat" + h, panel, 100, 0);
			return item;
		}).ToArray();
		Btn("LikeUs", canvas, 0, -700, manager, "OnButtonClick_LikeUsToUnlock");
		// Back gets two persistent listeners: SceneReseter's reset, added by Btn, then the
		// fade-and-load to "stage_1", added on the next line with the loader this scene's Common
		// made.
		Button back = Btn("Back", canvas, -450, 900, Add<SceneReseter>("SceneReseter"), "Reset_SoloMode_And_MultiplayerMode");
		Host.AddPersistentListener(back.onClick, loader, "FadeAndLoadScene", "stage_1");
	}

	static void Settings()
	{
		RectTransform canvas = Common();
		Settings_GUI_Manager manager = Ui("Settings", canvas).gameObject.AddComponent<Settings_GUI_Manager>();
		manager.button_Audio = Btn("Audio", canvas, 0, 400);
		// The audio image is the button's own Image, made by Btn.
		manager.image_AudioButton = manager.button_Audio.GetComponent<Image>();
		// Index 0 is the on sprite and 1 the off sprite. The second array holds the pressed
		// versions in the same order.
		manager.a_Sprite_AudioButton_0 = new[] { Art("audio_on"), Art("audio_off") };
		manager.a_Sprite_AudioButton_1 = new[] { Art("audio_on_pressed"), Art("audio_off_pressed") };
		manager.button_Share = Btn("Share", canvas, 0, 280);
		manager.button_Rate = Btn("Rate", canvas, 0, 160);
		manager.button_FindUsOnFacebook = Btn("Facebook", canvas, 0, 40);
		manager.button_FindUsOnTwitter = Btn("Twitter", canvas, 0, -80);
		manager.button_MoreRaltetroGames = Btn("MoreGames", canvas, 0, -200);
		manager.button_Exit = Btn("Exit", canvas, 0, -320);
	}

	/// <summary>The world both stage scenes share: camera rig, stage managers, sky, ground, players and the helpers.</summary>
	static Player[] Stage(int count)
	{
		// Every manager sits on one "Stage" object, so a GetComponent from any of them finds the
		// rest.
		GameObject stageObject = new GameObject("Stage");
		CameraManager cameraManager = stageObject.AddComponent<CameraManager>();
		cameraManager.transCam = cameraTransform;
		EnemyManager enemies = stageObject.AddComponent<EnemyManager>();
		enemies.spriteAnimFrame = new[] { Art("enemy_0", 200, 200), Art("enemy_1", 200, 200) };
		CloudManager clouds = stageObject.AddComponent<CloudManager>();
		// The clouds parent goes at z 9 and the sky at z 10, farthest from the camera at z -10.
		// The ground is at 0 and players at -1.
		clouds.transBG_CLOUDS = World("Clouds", null, 0, 0, 9).transform;
		CoinManager coins = stageObject.AddComponent<CoinManager>();
		coins.prefabCoin = coinPrefab.transform;
		coins.spriteAnimFrame = Enumerable.Range(0, 4).Select(i => Art("coin_" + i, 80, 80)).ToArray();
		PlayerManager playerManager = stageObject.AddComponent<PlayerManager>();
		BackgroundParallax parallax = stageObject.AddComponent<BackgroundParallax>();
		StageManager stage = stageObject.AddComponent<StageManager>();
		stage.prefabEnemy = enemyPrefab.transform;
		stage.prefabCloud = cloudPrefab.transform;
		stage.managerPlayer = playerManager;
		stage.managerEnemy = enemies;
		stage.managerCoin = coins;
		stage.managerCloud = clouds;
		stage.managerCamera = cameraManager;
		stage.managerBGParallax = parallax;
		coins.managerStage = stage;

		SpriteRenderer sky = Sprite("Sky", null, "sky_0", 0, 0, 10, 1600, 3200);
		Sky_Controller skyController = sky.gameObject.AddComponent<Sky_Controller>();
		skyController.spriteRenderer_Sky = sky;
		skyController.sprite_Sky = new[] { Art("sky_0", 1600, 3200), Art("sky_1", 1600, 3200), Art("sky_2", 1600, 3200) };
		skyController.parallax = parallax;
		skyController.gObj = sky.gameObject;
		parallax.backgrounds = new[] { clouds.transBG_CLOUDS, sky.transform };
		// Scales pair with backgrounds by index: clouds 0.3, sky 0.5.
		parallax.parallaxScale = new[] { 0.3f, 0.5f };
		SpriteRenderer ground = Sprite("Ground", null, "ground", 0, -4.6f, 0, 1600, 860);
		ground.gameObject.AddComponent<Ground_Controller>().gObj = ground.gameObject;

		Player[] players = Enumerable.Range(0, count).Select(i =>
		{
			// With several players, names run Player1..PlayerN and x = -5.4 + 3.6·i. For four
			// players that gives -5.4, -1.8, 1.8 and 5.4.
			GameObject body = World(count == 1 ? "Player" : "Player" + (i + 1), null, count == 1 ? 0 : -5.4f + 3.6f * i, -0.2f, -1);
			Player player = body.AddComponent<Player>();
			player.spriteRenderer_Character = body.AddComponent<SpriteRenderer>();
			// The hat is a child 0.7 above the body and 0.01 nearer the camera. Show skips it
			// because its parent is a Player.
			player.spriteRenderer_Hat = Sprite("Hat", body.transform, "hat_0", 0, 0.7f, -0.01f, 64, 64);
			// Three empty frame slots.
			player.sprite_PlayerFrame = new Sprite[3];
			player.playerManager = playerManager;
			return player;
		}).ToArray();
		// The player and transform arrays share one order, index i in both.
		playerManager.player = players;
		playerManager.transPlayer = players.Select(p => p.transform).ToArray();

		stageObject.AddComponent<AntiSpeedHack>();
		stageObject.AddComponent<Anim_Effect_Helper>().feather_prefab = featherPrefab;
		Value_Skin skin = stageObject.AddComponent<Value_Skin>();
		skin.a_Sprite_Hat = Enumerable.Range(0, 4).Select(i => Art("hat_" + i, 64, 64)).ToArray();
		skin.a_Sprite_CharacterFrame_0 = CharacterFrames("_0");
		skin.a_Sprite_CharacterFrame_1 = CharacterFrames("_1");
		skin.a_Sprite_CharacterFrame_2 = CharacterFrames("_2");
		// Spare sets hold null for odd character ids; see CharacterFrames.
		skin.a_Sprite_SpareCharacterFrame_0 = CharacterFrames("_hatted_0", true);
		skin.a_Sprite_SpareCharacterFrame_1 = CharacterFrames("_hatted_1", true);
		skin.a_Sprite_SpareCharacterFrame_2 = CharacterFrames("_hatted_2", true);
		CharacterAndHatSetter setter = stageObject.AddComponent<CharacterAndHatSetter>();
		setter.player = players;
		setter.value_Skin = skin;
		return players;
	}

	/// <summary>Five characters; the even ones have spare frames drawn for wearing a hat.</summary>
	static Sprite[] CharacterFrames(string frame, bool spare = false)
	{
		// Five characters, ids 0 to 4. With spare set, ids 1 and 3 get null. Otherwise the name is
		// "bird" + id + frame, for example "bird2_hatted_0".
		return Enumerable.Range(0, 5).Select(c => spare && c % 2 == 1 ? null : Art("bird" + c + frame, 120, 120)).ToArray();
	}

	static GameObject[] Pads(int count, Transform parent, Player[] players)
	{
		// count must be at least 2, since it divides by count - 1, and players needs at least
		// count entries. Integer division places four pads at -400, -134, 133, 400 and three at
		// -400, 0, 400.
		return Enumerable.Range(0, count).Select(i => Btn("P" + (i + 1), parent, -400 + 800 * i / (count - 1), 0, players[i], "SetTriggerControllerClick_True").gameObject).ToArray();
	}

	/// <summary>What every scene holds: camera, canvas, event system, the clock, sounds, the fade,
	/// the plugins' start and the window helper.</summary>
	static RectTransform Common()
	{
		// All prefabs are set together, so enemyPrefab alone tells whether MakePrefabs has run.
		if (!enemyPrefab)
		{
			MakePrefabs();
		}
		// The camera sits at z -10 with orthographic size 5.
		cameraTransform = World("Main Camera", null, 0, 0, -10).transform;
		cameraTransform.gameObject.AddComponent<Camera>().orthographicSize = 5f;
		RectTransform canvas = Ui("Canvas", null, 0, 0, 1080, 1920);
		eventSystem = new GameObject("EventSystem").AddComponent<EventSystem>();
		new GameObject("EventHelper").AddComponent<EventHelper>();
		Sound_Helper sound = Add<Sound_Helper>("Sound_Helper");
		// Reflection fills every public AudioClip field of Sound_Helper with a one-sample,
		// one-channel 44100 Hz clip named after the field.
		foreach (FieldInfo f in typeof(Sound_Helper).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
		{
			f.SetValue(sound, AudioClip.Create(f.Name, 1, 1, 44100, false));
		}
		// The fade object is a root the size of the canvas.
		RectTransform fade = Ui("Fade", null, 0, 0, 1080, 1920);
		loader = fade.gameObject.AddComponent<SceneLoader>();
		loader.fadeImage = fade.gameObject.AddComponent<Image>();
		loader.fadeDuration = 0.3f;
		loader.fadeColor = Color.black;
		loader.gObj = fade.gameObject;
		Add<InitializeMyPlugins>("InitializeMyPlugins").myPluginsManager = pluginsPrefab;
		WindowHelper windows = Add<WindowHelper>("WindowHelper");
		windows.transform_Canvas = canvas;
		// These casts hold because WindowPrefab creates each prefab with a RectTransform.
		windows.prefab_Window = (RectTransform)windowPrefab.transform;
		windows.prefab_IAPWindow = (RectTransform)iapWindowPrefab.transform;
		windows.prefab_WindowPleaseRateUs = (RectTransform)rateUsWindowPrefab.transform;
		return canvas;
	}

	static void MakePrefabs()
	{
		enemyPrefab = WorldPrefab("Enemy", "enemy_0", 200, 200);
		cloudPrefab = WorldPrefab("Cloud", "cloud", 300, 150);
		coinPrefab = WorldPrefab("Coin", "coin_0", 80, 80);
		featherPrefab = WorldPrefab("Feather", "feather", 100, 100);
		pluginsPrefab = Host.Prefab("MyPluginsManager", typeof(MyPluginsManager));

		windowPrefab = WindowPrefab("MessageWindow");
		Window window = windowPrefab.AddComponent<Window>();
		window.anim = windowPrefab.GetComponent<Animator>();
		window.rectTransform_Window = Img("Box", windowPrefab.transform, "window_box").rectTransform;
		window.text_Title = Txt("Title", window.rectTransform_Window);
		window.text_Text = Txt("Text", window.rectTransform_Window);
		// The trailing true is passed as the argument of CloseWindow. The Close and Later buttons
		// below do the same.
		Btn("OK", window.rectTransform_Window, 0, -40, window, "CloseWindow", true);

		iapWindowPrefab = WindowPrefab("IAPWindow");
		Window_IAP shop = iapWindowPrefab.AddComponent<Window_IAP>();
		shop.anim = iapWindowPrefab.GetComponent<Animator>();
		Btn("BuyNoAds", iapWindowPrefab.transform, 0, 200, shop, "OnButtonClick_BuyNoAds");
		Btn("Buy500", iapWindowPrefab.transform, 0, 100, shop, "OnButtonClick_BuyGet500Coins");
		Btn("Buy1000", iapWindowPrefab.transform, 0, 0, shop, "OnButtonClick_BuyGet1000Coins");
		Btn("Buy5000", iapWindowPrefab.transform, 0, -100, shop, "OnButtonClick_BuyGet5000Coins");
		Btn("Restore", iapWindowPrefab.transform, 0, -200, shop, "OnButtonClick_RestoreNoAdsPurchase");
		Btn("Close", iapWindowPrefab.transform, 200, 300, shop, "CloseWindow", true);
		// The waiting panel starts inactive, and its text is its child.
		shop.gObj_WaitingPanel = Img("Waiting", iapWindowPrefab.transform, "waiting", active: false).gameObject;
		Txt("WaitingText", shop.gObj_WaitingPanel.transform, "Please wait...");

		rateUsWindowPrefab = WindowPrefab("RateUsWindow");
		Window_PleaseRateUs rateUs = rateUsWindowPrefab.AddComponent<Window_PleaseRateUs>();
		rateUs.anim = rateUsWindowPrefab.GetComponent<Animator>();
		Txt("RateUsText", rateUsWindowPrefab.transform, "Enjoying the game? Please rate us!");
		Btn("Rate", rateUsWindowPrefab.transform, -100, -100, rateUs, "OnButtonClick_Rate");
		Btn("Later", rateUsWindowPrefab.transform, 100, -100, rateUs, "CloseWindow", true);
	}

	static GameObject WorldPrefab(string name, string sprite, float width, float height)
	{
		// Each world prefab is made through Host.Prefab with a SpriteRenderer and then given its
		// sprite.
		GameObject prefab = Host.Prefab(name, typeof(SpriteRenderer));
		prefab.GetComponent<SpriteRenderer>().sprite = Art(sprite, width, height);
		return prefab;
	}

	static GameObject WindowPrefab(string name)
	{
		// The sprite name is "window_" plus the lowercased prefab name, so "IAPWindow" gives
		// "window_iapwindow".
		GameObject prefab = Host.Prefab(name, typeof(RectTransform), typeof(Image), typeof(Animator));
		prefab.GetComponent<Image>().sprite = Art("window_" + name.ToLowerInvariant());
		return prefab;
	}

	static Sprite Art(string name, float width = 64, float height = 64)
	{
		if (!art.TryGetValue(name, out Sprite sprite))
		{
			// A new sprite has no texture, the requested size and a centred pivot, and is named
			// for the lookup key.
			sprite = art[name] = UnityEngine.Sprite.Create(null, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
			sprite.name = name;
		}
		return sprite;
	}

	/// <summary>The digit sprites: a "1" is 5 wide, the others 8.</summary>
	static Sprite[] Digits()
	{
		// The digit index is the digit, so Digits()[1] is "num_1".
		return Enumerable.Range(0, 10).Select(i => Art("num_" + i, i == 1 ? 5 : 8, 12)).ToArray();
	}

	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	static GameObject World(string name, Transform parent, float x, float y, float z)
	{
		GameObject g = new GameObject(name);
		// A null parent leaves the object at the root, where its local position is its world
		// position.
		g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static SpriteRenderer Sprite(string name, Transform parent, string sprite, float x, float y, float z, float width, float height)
	{
		SpriteRenderer renderer = World(name, parent, x, y, z).AddComponent<SpriteRenderer>();
		renderer.sprite = Art(sprite, width, height);
		return renderer;
	}

	static RectTransform Ui(string name, Transform parent, float x = 0, float y = 0, float width = 100, float height = 40, bool active = true)
	{
		// Created with a RectTransform, so the cast on the next line holds.
		GameObject g = new GameObject(name, typeof(RectTransform));
		RectTransform r = (RectTransform)g.transform;
		r.SetParent(parent);
		r.anchoredPosition = new Vector2(x, y);
		r.sizeDelta = new Vector2(width, height);
		// Activation is set last. An inactive result hides everything later parented under it.
		g.SetActive(active);
		return r;
	}

	static Image Img(string name, Transform parent, string sprite, float x = 0, float y = 0, bool enabled = true, bool active = true)
	{
		// The size comes from Ui's defaults (100 by 40). The sprite comes from Art without a size,
		// so 64 by 64 unless already cached.
		Image image = Ui(name, parent, x, y, active: active).gameObject.AddComponent<Image>();
		// A null sprite name leaves the image empty, for slots such as digits that get a sprite
		// later.
		image.sprite = sprite == null ? null : Art(sprite);
		image.enabled = enabled;
		return image;
	}

	static Text Txt(string name, Transform parent, string text = "")
	{
		Text label = Ui(name, parent).gameObject.AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button Btn(string name, Transform parent, float x, float y)
	{
		// The sprite is "button_" plus the lowercased name, so "Start" uses "button_start".
		return Img(name, parent, "button_" + name.ToLowerInvariant(), x, y).gameObject.AddComponent<Button>();
	}

	/// <summary>A button whose listener is saved with the scene: a public method of a script.</summary>
	static Button Btn(string name, Transform parent, float x, float y, UnityEngine.Object target, string method, params object[] arguments)
	{
		Button button = Btn(name, parent, x, y);
		// The listener is added through Host as a persistent one. Any extra arguments are passed
		// on to the method.
		Host.AddPersistentListener(button.onClick, target, method, arguments);
		return button;
	}

	static Animator Anim(GameObject g, bool enabled)
	{
		Animator animator = g.AddComponent<Animator>();
		animator.enabled = enabled;
		return animator;
	}
}
