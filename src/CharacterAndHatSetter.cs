/*
 * Applies the saved character and hat choices from PlayerPrefs to each Player at scene start,
 * setting the hat sprite and three animation frames.
 */
using UnityEngine;

public class CharacterAndHatSetter : MonoBehaviour
{
	public Player[] player;
	public Value_Skin value_Skin;
	void Start()
	{
		// Saved keys are numbered from 1 when there are several players and from 0 for a single
		// player, so two players read IDs 1 and 2.
		int _startIndex = 1;
		if(player.Length == 1)
			_startIndex = 0;
		
		for (int i = 0; i < player.Length; i++) 
		{		
			int _characterIndex = PlayerPrefs.GetInt("Active_Character_ID_" + (i+_startIndex).ToString());
			int _hatIndex = PlayerPrefs.GetInt("Active_Hat_ID_" + (i+_startIndex).ToString());
			player[i].spriteRenderer_Hat.sprite = value_Skin.a_Sprite_Hat[_hatIndex];

			// Any hat other than index 0 switches to the spare frame set, unless the character has
			// no spare frame 0.
			if(_hatIndex != 0 && value_Skin.a_Sprite_SpareCharacterFrame_0[_characterIndex] != null)
			{
				player[i].sprite_PlayerFrame[0] = value_Skin.a_Sprite_SpareCharacterFrame_0[_characterIndex];
				player[i].sprite_PlayerFrame[1] = value_Skin.a_Sprite_SpareCharacterFrame_1[_characterIndex];
				player[i].sprite_PlayerFrame[2] = value_Skin.a_Sprite_SpareCharacterFrame_2[_characterIndex];	
			}
			else
			{
				player[i].sprite_PlayerFrame[0] = value_Skin.a_Sprite_CharacterFrame_0[_characterIndex];
				player[i].sprite_PlayerFrame[1] = value_Skin.a_Sprite_CharacterFrame_1[_characterIndex];
				player[i].sprite_PlayerFrame[2] = value_Skin.a_Sprite_CharacterFrame_2[_characterIndex];			
			}
			player[i].spriteRenderer_Character.sprite = player[i].sprite_PlayerFrame[0];
		}
	}
}
