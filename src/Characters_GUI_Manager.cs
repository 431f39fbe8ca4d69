/*
 * Runs the character and hat shop screen. Start reads the saved active IDs and coin balance,
 * initializes every item entry, draws the balance and starts a 20 ms animation tick. Item entries
 * write back into iActiveCharacterID, iActiveHatID and codeCoin and call PrintCoin, so this
 * component holds the state they share. Update hides entries scrolled far outside their panel, and
 * the tick animates whichever character is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class Characters_GUI_Manager : MonoBehaviour
{
	public static Characters_GUI_Manager	Instance;

	public RectTransform		rectTransform_Heighlight;
	public RectTransform		rectTransform_Heighlight_ForHat;

	public ItemOfCharactersGUI[]	item_Character;
	public ItemOfHatsGUI[]		item_Hat;

	public int			iActiveCharacterID;
	public int			iActiveHatID;

	private ItemOfCharactersGUI	animItem_Current;
	private Image			imageCurrent;
	private int			iAnimTimer;
	private int			iCurrentFrameID;

	public Image[]			a_Image_Coin = new Image[8];
	public Sprite[]			a_Sprite_Number = new Sprite[10];

	public Button			buttonIAP;

	public Code 			codeCoin;

	void Awake()
	{
		Instance = this;
	}

	void Start () {
		buttonIAP.onClick.AddListener  (() => 
		{
			Sound_Helper.Instance.MakeSound_button_click();
			WindowHelper.Instance.CreateWindow_IAP();
		});

		// A missing key yields 0, so the first character is active by default; the value must be a
		// valid index into item_Character.
		iActiveCharacterID = PlayerPrefs.GetInt("Active_Character_ID_0");
		animItem_Current = item_Character[iActiveCharacterID];
		imageCurrent = animItem_Current.image;

		for (int i=0; i<item_Character.Length; i++)
		{
			item_Character[i].Initialize();
		}

		iActiveHatID = PlayerPrefs.GetInt("Active_Hat_ID_0");
		for (int i=0; i<item_Hat.Length; i++)
		{
			item_Hat[i].Initialize();
		}

		// The balance is kept as two PlayerPrefs ints handed to Code, with Code's zero pair as the
		// fallback.
		codeCoin = new Code	(
					PlayerPrefs.GetInt("Code1_Coin", Code.zeroCode1),
					PlayerPrefs.GetInt("Code2_Coin", Code.zeroCode2),
					99999999
					);

		PrintCoin();

		// Must run before the first Update, which reads the arrays it builds.
		Initialize_ForCulling();

		InvokeRepeating("UpdateEvery20ms", 0.02f, 0.02f);
	}

	private RectTransform[]		a_rectTransItem_Character;
	private GameObject[]		a_goItem_Character;
	private bool[]				a_activeCharacter;
	public  RectTransform		rectTransScrollRect_Character;
	
	private RectTransform[]		a_rectTransItem_Hat;
	private GameObject[]		a_goItem_Hat;
	private bool[]				a_activeHat;
	public  RectTransform		rectTransScrollRect_Hat;

	private void Initialize_ForCulling()
	{
		a_rectTransItem_Character 	= new RectTransform[item_Character.Length];
		a_goItem_Character 			= new GameObject[item_Character.Length];
		a_activeCharacter 			= new bool[item_Character.Length];
		for (int i=0; i<item_Character.Length; i++)
		{
			a_rectTransItem_Character[i] = item_Character[i].GetComponent<RectTransform>();
			a_goItem_Character[i] 		 = item_Character[i].gameObject;
			a_activeCharacter[i]	 	 = true;
		}

		a_rectTransItem_Hat 	= new RectTransform[item_Hat.Length];
		a_goItem_Hat 			= new GameObject[item_Hat.Length];
		a_activeHat 			= new bool[item_Hat.Length];
		for (int i=0; i<item_Hat.Length; i++)
		{
			a_rectTransItem_Hat[i] = item_Hat[i].GetComponent<RectTransform>();
			a_goItem_Hat[i] 	   = item_Hat[i].gameObject;
			a_activeHat[i]	 	   = true;
		}
	}

	float 	_distance;
	float 	_height;
	bool	_isActive;
	int 	i;
	void Update()
	{
		// Characters panel
		_height = 0.5f * rectTransScrollRect_Character.rect.height + 1.5f * a_rectTransItem_Character[0].rect.height;
		i = 0;
		while (i < a_rectTransItem_Character.Length) 
		{
			_distance = Mathf.Abs(rectTransScrollRect_Character.InverseTransformPoint(a_rectTransItem_Character[i].position).y);
			_isActive = (_distance < _height);

			// SetActive is called only when visibility changes, tracked in a cache that starts
			// true for every item.
			if (_isActive != a_activeCharacter[i])
			{
				a_activeCharacter[i] = _isActive;
				a_goItem_Character[i].SetActive(_isActive);
			}

			i += 1;
		}

		// Hats panel
		_height = 0.5f * rectTransScrollRect_Hat.rect.height + 1.5f * a_rectTransItem_Hat[0].rect.height;
		i = 0;
		while (i < a_rectTransItem_Hat.Length) 
		{
			_distance = Mathf.Abs(rectTransScrollRect_Hat.InverseTransformPoint(a_rectTransItem_Hat[i].position).y);
			_isActive = (_distance < _height);

			if (_isActive != a_activeHat[i])
			{
				a_activeHat[i] = _isActive;
				a_goItem_Hat[i].SetActive(_isActive);
			}

			i += 1;
		}

	}

	void UpdateEvery20ms()
	{
		// Play anim
		if (item_Character[iActiveCharacterID] != animItem_Current)
		{
			animItem_Current.image.sprite = animItem_Current.sprite_AnimFrame[0];
			animItem_Current = item_Character[iActiveCharacterID];
			imageCurrent = animItem_Current.image;
			iAnimTimer = 0;
		}
		PlayAnim();
	}

	public void 	PlayAnim()
	{
		// Frames advance on every sixth tick, so with the 20 ms tick each frame shows for about
		// 120 ms, wrapping to frame 0 after the last.
		if (iAnimTimer < 5) {
			iAnimTimer += 1;
		} else {
			iAnimTimer = 0;

			if (iCurrentFrameID < animItem_Current.sprite_AnimFrame.Length-1) {
				iCurrentFrameID += 1;
			} else {
				iCurrentFrameID = 0;
			}

			imageCurrent.sprite = animItem_Current.sprite_AnimFrame[iCurrentFrameID];
		}
	}

	public void OnButtonClick_LikeUsToUnlock()
	{
		Application.OpenURL("https://www.facebook.com/raltetroGames");
	}

	public void PrintCoin()
	{
		PrintNumber_RightAligned(a_Image_Coin, a_Sprite_Number, codeCoin.GetValue().ToString());
	}

	public void OnIAPSucceed_GetCoins()
	{
		codeCoin = new Code	(
					PlayerPrefs.GetInt("Code1_Coin", Code.zeroCode1),
					PlayerPrefs.GetInt("Code2_Coin", Code.zeroCode2),
					99999999
					);

		PrintCoin();
	}

	private void PrintNumber_RightAligned(Image[] _a_Image, Sprite[] _a_Sprite_Number, string _string)
	{
		// Image 0 holds the last digit, and subtracting 48 turns a digit character into its sprite
		// index. So "352" shows 2, 5 and 3 in images 0 to 2 and hides the rest. Digits beyond the
		// image count are dropped.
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
}
