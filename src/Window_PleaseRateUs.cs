/*
 * Asks the player to rate the game. Both closing and rating play the close animation, destroy the
 * window after 0.34 s and start the game immediately, without waiting for the animation.
 */
using UnityEngine;

public class Window_PleaseRateUs : MonoBehaviour {
	public Animator anim;

	public void OpenWindow () {
		gameObject.SetActive(true);
		anim.Play("Open");
	}

	public void CloseWindow (bool _ifPlaySound) {
		if(_ifPlaySound) {
			Sound_Helper.Instance.MakeSound_button_click();
		}
		anim.Play("Close");
		Destroy(gameObject, .34f);
		GUI_Manager.Instance.StartGame();
	}

	public void OnButtonClick_Rate () {
		// Rating always plays the click sound, unlike CloseWindow, and then opens the address
		// stored in Const.URL_DOWNLOAD_SITE.
		Sound_Helper.Instance.MakeSound_button_click();
		Application.OpenURL(Const.URL_DOWNLOAD_SITE);
		anim.Play("Close");
		Destroy(gameObject, .34f);
		GUI_Manager.Instance.StartGame();
	}
}
