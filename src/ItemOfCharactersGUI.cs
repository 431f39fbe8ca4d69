/*
 * Runs one character entry in the shop. Initialize sets the buttons from the saved unlock flag and
 * highlights the entry if it is active. The buy and choose handlers update the manager's shared
 * coin balance and active ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOfCharactersGUI : MonoBehaviour 
{
	public Characters_GUI_Manager	charactersGUIManager;
	public RectTransform		rectTransform_ItemPanel;
	public Button			button_BuyIt;
	public Button			button_Choose;
	public Image			image;

	public int			iPrice;
	public int			iCharacterID;

	public Sprite[]			sprite_AnimFrame;

	private GameObject		goBuyIt;
	private GameObject		goChoose;

	public void Initialize()
	{
		goBuyIt = button_BuyIt.gameObject;
		goChoose = button_Choose.gameObject;

		int _is_CharacterUnlocked = PlayerPrefs.GetInt("Is_Character_Unlocked_" + iCharacterID.ToString());

		if (_is_CharacterUnlocked == 1)
		{
			Destroy(goBuyIt);
		}
		else
		{
			// Character 0 is free: its flag is set and its buy button removed on first run.
			if (iCharacterID == 0)
			{
				Destroy(goBuyIt);
				PlayerPrefs.SetInt("Is_Character_Unlocked_" + iCharacterID.ToString(), 1);
			}
			else
			{
				goChoose.SetActive(false);
			}

			button_BuyIt.onClick.AddListener  (() => ButtonBuyItOnClick());
		}

		if (iCharacterID == charactersGUIManager.iActiveCharacterID)
		{
			Heighlight();
		}

		button_Choose.onClick.AddListener  (() => ButtonChooseOnClick());
	}

	private void Heighlight()
	{
		// Moves the manager's highlight frame onto this panel, offset one unit left and up.
		charactersGUIManager.rectTransform_Heighlight.anchoredPosition = new Vector2(rectTransform_ItemPanel.anchoredPosition.x-1f, rectTransform_ItemPanel.anchoredPosition.y+1f);
	}

	private void ButtonChooseOnClick()
	{
		Sound_Helper.Instance.MakeSound_button_click();

		PlayerPrefs.SetInt("Active_Character_ID_0", iCharacterID);
		charactersGUIManager.iActiveCharacterID = iCharacterID;
		Heighlight();
	}

	private void ButtonBuyItOnClick()
	{
		// A price equal to the balance is allowed and leaves zero; too few coins only plays the
		// click sound.
		if (iPrice <= charactersGUIManager.codeCoin.GetValue())
		{
			Sound_Helper.Instance.MakeSound_purchaseSomthing();

			charactersGUIManager.codeCoin.AddValue(-iPrice);
			// The balance and unlock flag are saved at once, with no cheat-flag check.
			PlayerPrefs.SetInt("Code1_Coin", charactersGUIManager.codeCoin.code1);
			PlayerPrefs.SetInt("Code2_Coin", charactersGUIManager.codeCoin.code2);

			PlayerPrefs.SetInt("Is_Character_Unlocked_" + iCharacterID.ToString(), 1);

			charactersGUIManager.PrintCoin();

			goChoose.SetActive(true);
			Destroy(goBuyIt);
		}
		else
		{
			Sound_Helper.Instance.MakeSound_button_click();
		}
	}
}
