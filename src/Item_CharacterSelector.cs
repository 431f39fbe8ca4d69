/*
 * Lets the player given by iPlayerID pick a hat and a character. Saved choices are read from
 * PlayerPrefs. The arrow buttons step through the Value_Skin arrays, skipping locked entries and
 * wrapping at both ends, and each new choice is saved and shown. SetSkin sets the hat sprite and
 * feeds three character frames to a CP_FrameAnimation_ForGUI. It uses the spare frames when a hat
 * other than 0 is worn and that character has a spare set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_CharacterSelector : MonoBehaviour
{
	public Value_Skin value_Skin;
	public Image image_Hat;
	public Image image_Character;
	public Button[] a_Button_ChangeHat = new Button[2];
	public Button[] a_Button_ChangeCharacter = new Button[2];
	public int iPlayerID;

	Sprite[] a_Sprite_Frames = new Sprite[3];
	int iActiveHatID;
	int iActiveCharacterID;

	CP_FrameAnimation_ForGUI cp_FrameAnimation;

	void Start()
	{
		iActiveHatID = PlayerPrefs.GetInt("Active_Hat_ID_" + iPlayerID.ToString());
		iActiveCharacterID = PlayerPrefs.GetInt("Active_Character_ID_" + iPlayerID.ToString());
		image_Hat.sprite = value_Skin.a_Sprite_Hat[iActiveHatID];
		a_Button_ChangeHat[0].onClick.AddListener(()=>ButtonOnClick_ChangeHat(true));
		a_Button_ChangeHat[1].onClick.AddListener(()=>ButtonOnClick_ChangeHat(false));
		a_Button_ChangeCharacter[0].onClick.AddListener(()=>ButtonOnClick_ChangeCharacter(true));
		a_Button_ChangeCharacter[1].onClick.AddListener(()=>ButtonOnClick_ChangeCharacter(false));

		// Added before SetSkin, which initializes it on every skin change.
		cp_FrameAnimation = gameObject.AddComponent<CP_FrameAnimation_ForGUI>();

		SetSkin();
	}

	void ButtonOnClick_ChangeHat(bool _isReduceOrAdd)
	{
		// It has to be unlocked.
		do
		{
			// The do-while always moves at least one step, then keeps going until it reaches an
			// unlocked hat; if only the current hat is unlocked, it cycles back to it.
			ChangeArrayIndex(ref iActiveHatID, _isReduceOrAdd, value_Skin.a_Sprite_Hat.Length);
		}while (! value_Skin.a_IsHatUnlocked[iActiveHatID]);

		PlayerPrefs.SetInt("Active_Hat_ID_" + iPlayerID.ToString(), iActiveHatID);
		SetSkin();
	}

	void ButtonOnClick_ChangeCharacter(bool _isReduceOrAdd)
	{
		// It has to be unlocked.
		do
		{
			// Same stepping as for hats, bounded by the count of normal first frames and checked
			// against a_IsCharacterUnlocked.
			ChangeArrayIndex(ref iActiveCharacterID, _isReduceOrAdd, value_Skin.a_Sprite_CharacterFrame_0.Length);
		}while (! value_Skin.a_IsCharacterUnlocked[iActiveCharacterID]);

		PlayerPrefs.SetInt("Active_Character_ID_" + iPlayerID.ToString(), iActiveCharacterID);
		SetSkin();
	}

	void SetSkin()
	{
		image_Hat.sprite = value_Skin.a_Sprite_Hat[iActiveHatID];
		if (iActiveHatID != 0 && value_Skin.a_Sprite_SpareCharacterFrame_0[iActiveCharacterID] != null)
		{
			// In both branches, array slots 1 and 2 take the _2 and _1 sprites respectively.
			a_Sprite_Frames[0] = value_Skin.a_Sprite_SpareCharacterFrame_0[iActiveCharacterID];
			a_Sprite_Frames[1] = value_Skin.a_Sprite_SpareCharacterFrame_2[iActiveCharacterID];
			a_Sprite_Frames[2] = value_Skin.a_Sprite_SpareCharacterFrame_1[iActiveCharacterID];
			image_Character.sprite = a_Sprite_Frames[0];
		}
		else
		{
			a_Sprite_Frames[0] = value_Skin.a_Sprite_CharacterFrame_0[iActiveCharacterID];
			a_Sprite_Frames[1] = value_Skin.a_Sprite_CharacterFrame_2[iActiveCharacterID];
			a_Sprite_Frames[2] = value_Skin.a_Sprite_CharacterFrame_1[iActiveCharacterID];
			image_Character.sprite = a_Sprite_Frames[0];
		}
		image_Character.SetNativeSize();

		cp_FrameAnimation.Initialize(image_Character, a_Sprite_Frames);
	}

	/// <summary>
	/// true steps back and false steps forward, wrapping past either end. With length 5, index 0
	/// going back becomes 4, and index 4 going forward becomes 0.
	/// </summary>
	void ChangeArrayIndex(ref int _currentIndex, bool _reduceOrAdd, int _arrayLength)
	{
		if (_reduceOrAdd)
		{
			--_currentIndex;
		}
		else
		{
			++_currentIndex;
		}

		if (_currentIndex < 0)
		{
			_currentIndex = _arrayLength - 1;
		}
		else if (_currentIndex > _arrayLength - 1)
		{
			_currentIndex = 0;
		}
	}
}
