/*
 * Runs one hat entry in the shop the same way as character entries, using hat keys, iActiveHatID
 * and the hat highlight frame; buying spends the manager's shared coin balance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOfHatsGUI : MonoBehaviour 
{
	public Characters_GUI_Manager	charactersGUIManager;
	public RectTransform		rectTransform_ItemPanel;
	public Button			button_BuyIt;
	public Button			button_Choose;

	public int			iPrice;
	public int			iHatID;

	private GameObject		goBuyIt;
	private GameObject		goChoose;

	public void Initialize()
	{
		goBuyIt = button_BuyIt.gameObject;
		goChoose = button_Choose.gameObject;

		int _is_HatUnlocked = PlayerPrefs.GetInt("Is_Hat_Unlocked_" + iHatID.ToString());

		if (_is_HatUnlocked == 1)
		{
			Destroy(goBuyIt);
		}
		else
		{
			// Hat 0 is free: its flag is set and its buy button removed on first run.
			if (iHatID == 0)
			{
				Destroy(goBuyIt);
				PlayerPrefs.SetInt("Is_Hat_Unlocked_" + iHatID.ToString(), 1);
			}
			else
			{
				goChoose.SetActive(false);
			}

			button_BuyIt.onClick.AddListener  (() => ButtonBuyItOnClick());
		}

		if (iHatID == charactersGUIManager.iActiveHatID)
		{
			Heighlight();
		}

		button_Choose.onClick.AddListener  (() => ButtonChooseOnClick());
	}

	private void Heighlight()
	{
		// Places the hat highlight frame one unit left and up from this panel.
		charactersGUIManager.rectTransform_Heighlight_ForHat.anchoredPosition = new Vector2(rectTransform_ItemPanel.anchoredPosition.x-1f, rectTransform_ItemPanel.anchoredPosition.y+1f);
	}

	private void ButtonChooseOnClick()
	{
		Sound_Helper.Instance.MakeSound_button_click();

		// Saved under this key so the manager's Start restores it as iActiveHatID.
		PlayerPrefs.SetInt("Active_Hat_ID_0", iHatID);
		charactersGUIManager.iActiveHatID = iHatID;
		Heighlight();
	}

	private void ButtonBuyItOnClick()
	{
		// Buying succeeds when the price does not exceed the balance. The new balance and unlock
		// flag are saved, PrintCoin redraws, and the choose button replaces the buy button.
		if (iPrice <= charactersGUIManager.codeCoin.GetValue())
		{
			Sound_Helper.Instance.MakeSound_purchaseSomthing();

			charactersGUIManager.codeCoin.AddValue(-iPrice);
			PlayerPrefs.SetInt("Code1_Coin", charactersGUIManager.codeCoin.code1);
			PlayerPrefs.SetInt("Code2_Coin", charactersGUIManager.codeCoin.code2);

			PlayerPrefs.SetInt("Is_Hat_Unlocked_" + iHatID.ToString(), 1);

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
