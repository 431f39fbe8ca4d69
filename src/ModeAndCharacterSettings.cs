/*
 * Edits the multiplayer player count under the same PlayerPrefs key GUI_Manager_ForMultiPlayer
 * reads. The saved count is clamped to 2–4 and written back if it had to be corrected. The add and
 * remove buttons change it within that range, save after each click and refresh which selector
 * panels show. Confirm records that multiplayer has been played, so the manager no longer opens
 * this panel by itself, then reloads MultiplayerMode.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeAndCharacterSettings : MonoBehaviour
{
	public Button btn_AddCharacter;
	public Button btn_RemoveCharacter;
	public Button btn_Confirm;
	public RectTransform rectTransform_AddAndRemoveCharacter;
	public GameObject[] gameObj_CharacterSelectorPanel;
	int iPlayerAmount;

	void Start()
	{
		iPlayerAmount = PlayerPrefs.GetInt("Mutiplayer_Player_AMOUNT", 2);
		if (iPlayerAmount < 2)
		{
			iPlayerAmount = 2;
			PlayerPrefs.SetInt("Mutiplayer_Player_AMOUNT", iPlayerAmount);
		}
		else if (iPlayerAmount > 4)
		{
			iPlayerAmount = 4;
			PlayerPrefs.SetInt("Mutiplayer_Player_AMOUNT", iPlayerAmount);
		}
		Update_CharacterSelectorPanel_And_AddAndRemoveCharacterPanel();
		btn_AddCharacter.onClick.AddListener(()=>{
			if (iPlayerAmount < 4)
			{
				iPlayerAmount ++;
			}
			Update_CharacterSelectorPanel_And_AddAndRemoveCharacterPanel();
			PlayerPrefs.SetInt("Mutiplayer_Player_AMOUNT", iPlayerAmount);
		});
		btn_RemoveCharacter.onClick.AddListener(()=>{
			if (iPlayerAmount > 2)
			{
				iPlayerAmount --;
			}
			Update_CharacterSelectorPanel_And_AddAndRemoveCharacterPanel();
			PlayerPrefs.SetInt("Mutiplayer_Player_AMOUNT", iPlayerAmount);
		});
		btn_Confirm.onClick.AddListener(()=>{
			PlayerPrefs.SetInt("HasMultiplayerModeBeenPlayed", 1);
			Sound_Helper.Instance.MakeSound_button_click();
			SceneReseter.Reset_SoloAndMultiplayerMode();
			SceneLoader.Instance.FadeAndLoadScene("MultiplayerMode");
			// Disabled after the load is requested, so further clicks do nothing.
			btn_Confirm.interactable = false;
		});
	}

	void Update_CharacterSelectorPanel_And_AddAndRemoveCharacterPanel()
	{
		// The range is checked again, although Start and both buttons already keep it within 2–4.
		if (iPlayerAmount < 2)
		{
			iPlayerAmount = 2;
		}
		else if (iPlayerAmount > 4)
		{
			iPlayerAmount = 4;
		}

		// Panels 0 and 1 are never touched; panels 2 and 3 follow the count, and the add/remove
		// control's x is set to -76, 2 or 80 while its y is kept.
		switch(iPlayerAmount)
		{
		case 2:
			gameObj_CharacterSelectorPanel[2].SetActive(false);
			gameObj_CharacterSelectorPanel[3].SetActive(false);
			rectTransform_AddAndRemoveCharacter.anchoredPosition = 
				new Vector2(-76f, rectTransform_AddAndRemoveCharacter.anchoredPosition.y);
			break;
		case 3:
			gameObj_CharacterSelectorPanel[2].SetActive(true);
			gameObj_CharacterSelectorPanel[3].SetActive(false);
			rectTransform_AddAndRemoveCharacter.anchoredPosition = 
				new Vector2(2f, rectTransform_AddAndRemoveCharacter.anchoredPosition.y);
			break;
		case 4:
			gameObj_CharacterSelectorPanel[2].SetActive(true);
			gameObj_CharacterSelectorPanel[3].SetActive(true);
			rectTransform_AddAndRemoveCharacter.anchoredPosition = 
				new Vector2(80f, rectTransform_AddAndRemoveCharacter.anchoredPosition.y);
			break;
		default:
			break;
		}
	}
}
