/*
 * Shows the coin counter panel with Appear and Disappear animations and writes the coin balance
 * back to PlayerPrefs. Initialize_OnStart creates an empty codeCoin. PrintAndSave adds the stored
 * balance to it, saves and draws the sum, then zeroes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinBoard : MonoBehaviour 
{
	public static CoinBoard	Instance;

	public Animator 		animator;
	public GameObject		gObj;
	public RectTransform		rectTrans;

	public Image[]			a_ImageCoin = new Image[8];
	public Sprite[]			a_SpriteNumber = new Sprite[10];

	public Button			buttonIAP;

	public Code 			codeCoin;

	void Awake()
	{
		Instance = this;
	}

	public void Initialize_OnStart () {
		codeCoin = new Code(99999999);

		buttonIAP.onClick.AddListener  (() => 
		{
			Sound_Helper.Instance.MakeSound_button_click();
			WindowHelper.Instance.CreateWindow_IAP();
		});
	}

	// Disappear directly
	public void SetAction_DisappearDirectly()
	{
		// Snaps back to a fixed position and hides with no animation.
		rectTrans.anchoredPosition = new Vector2(66f, -4f);
		gObj.SetActive(false);
	}

	// Disappear ———— in.
	public void SetAction_Disappear()
	{
		// Only starts the clip; On333msOf_Disappear is what deactivates the object.
		animator.enabled = true;
		animator.Play("Disappear");
	}

	public void On333msOf_Disappear()
	{
		gObj.SetActive(false);
	}

	// Appear ———— out.
	public void SetAction_Appear()
	{
		gObj.SetActive(true);
		animator.enabled = true;
		animator.Play("Appear");
	}

	public void On333msOf_Appear()
	{
		animator.enabled = false;
	}

	public void Print()
	{
		// Draws the stored balance without touching codeCoin.
		PrintNumber_RightAligned(a_ImageCoin, a_SpriteNumber, Code.GetValueOfCode(	PlayerPrefs.GetInt("Code1_Coin", Code.zeroCode1),
																					PlayerPrefs.GetInt("Code2_Coin", Code.zeroCode2)).ToString());
	}
	
	public void PrintAndSave()
	{
		
		codeCoin.AddValueByCode	(	PlayerPrefs.GetInt("Code1_Coin", Code.zeroCode1),
									PlayerPrefs.GetInt("Code2_Coin", Code.zeroCode2)
								);

		// The save is skipped when the cheat flag is set, but the sum is still shown.
		if (!AntiSpeedHack.Instance.isCheater)
		{
			PlayerPrefs.SetInt("Code1_Coin", codeCoin.code1);
			PlayerPrefs.SetInt("Code2_Coin", codeCoin.code2);
		}

		PrintNumber_RightAligned(a_ImageCoin, a_SpriteNumber, codeCoin.GetValue().ToString());

		// Zeroing stops the next call from adding the same stored amount on top of itself.
		codeCoin.SetValueZero();
	}

	/// <summary>
	/// Image 0 gets the last digit, and each digit character minus 48 picks its sprite.
	/// </summary>
	private void PrintNumber_RightAligned(Image[] _a_Image, Sprite[] _a_Sprite_Number, string _string)
	{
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
