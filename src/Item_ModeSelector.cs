/*
 * Flips the shown multiplayer mode between IDs 0 and 1, starting at 1 (VS); both arrow buttons do
 * the same flip and show a_Sprite_ModeImage[ID].
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_ModeSelector : MonoBehaviour
{
	public Button[] a_Button_ChangeMultiplayerMode = new Button[2];
	public Sprite[] a_Sprite_ModeImage = new Sprite[2];
	public Image image_ModeImage;
	int iGameModeID;

	void Start()
	{
		// VS must be int he first time.
		iGameModeID = 1;
		image_ModeImage.sprite = a_Sprite_ModeImage[iGameModeID];
		a_Button_ChangeMultiplayerMode[0].onClick.AddListener(()=>ButtonOnClick_ChangeMultiplayerMode());
		a_Button_ChangeMultiplayerMode[1].onClick.AddListener(()=>ButtonOnClick_ChangeMultiplayerMode());
	}

	void ButtonOnClick_ChangeMultiplayerMode()
	{
		if (iGameModeID == 0)
		{
			iGameModeID = 1;
		}
		else
		{
			iGameModeID = 0;
		}
		image_ModeImage.sprite = a_Sprite_ModeImage[iGameModeID];
	}
}
