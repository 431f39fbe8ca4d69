/*
 * Builds the hat and character unlock flags from saved settings when the object wakes, with one
 * flag per hat sprite and one per first-frame character sprite.
 */
using UnityEngine;

public class Value_Skin : MonoBehaviour {

	public Sprite[] a_Sprite_Hat;
	public Sprite[] a_Sprite_CharacterFrame_0;
	public Sprite[] a_Sprite_CharacterFrame_1;
	public Sprite[] a_Sprite_CharacterFrame_2;
	public Sprite[] a_Sprite_SpareCharacterFrame_0;
	public Sprite[] a_Sprite_SpareCharacterFrame_1;
	public Sprite[] a_Sprite_SpareCharacterFrame_2;

	public bool[] a_IsHatUnlocked;
	public bool[] a_IsCharacterUnlocked;

	void Awake () {
		a_IsHatUnlocked = new bool[a_Sprite_Hat.Length];
		a_IsCharacterUnlocked = new bool[a_Sprite_CharacterFrame_0.Length];
		for(int i = 0; i < a_IsHatUnlocked.Length; i++) {
			// GetInt returns 0 for a missing key, so only a stored 1 unlocks an item. The flags
			// are not written back here.
			if(PlayerPrefs.GetInt("Is_Hat_Unlocked_" + i) == 1) {
				a_IsHatUnlocked[i] = true;
			} else {
				a_IsHatUnlocked[i] = false;
			}
		}
		// The first hat is always available. An empty a_Sprite_Hat array makes this write throw.
		a_IsHatUnlocked[0] = true;
		for(int i = 0; i < a_IsCharacterUnlocked.Length; i++) {
			if(PlayerPrefs.GetInt("Is_Character_Unlocked_" + i) == 1) {
				a_IsCharacterUnlocked[i] = true;
			} else {
				a_IsCharacterUnlocked[i] = false;
			}
		}
		// The same rule applies to the first character and to an empty a_Sprite_CharacterFrame_0
		// array.
		a_IsCharacterUnlocked[0] = true;
	}



}
