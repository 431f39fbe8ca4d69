/*
 * Hides an exit button once any player starts moving, and on click resets the mode state and loads
 * the multiplayer scene; movement is polled every 0.12 s after a 0.41 s delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonExitVsMode : MonoBehaviour 
{
	public Animator		animator;
	public GameObject	gObj;
	public Player[]		player;
	public Button		button;

	public void Initialize_OnStart ()
	{
		InvokeRepeating("DetectEvery120ms", 0.41f, 0.12f);

		button.onClick.AddListener	(() => 
		{
			// Disabling first stops a second click from repeating the reset and scene load.
			button.interactable = false;
			Sound_Helper.Instance.MakeSound_button_click();

			SceneReseter.Reset_SoloAndMultiplayerMode();

			SceneLoader.Instance.FadeAndLoadScene("MultiplayerMode");
		});
	}

	bool isDetectEnabled = true;
	private void DetectEvery120ms()
	{
		if (isDetectEnabled)
		{
			// A nonzero vertical velocity in any of the four slots triggers the hide, so player
			// needs at least four entries.
			if ((player[0] != null && player[0].vector3_Velocity.y != 0f)	||
				(player[1] != null && player[1].vector3_Velocity.y != 0f)	||
				(player[2] != null && player[2].vector3_Velocity.y != 0f)	||
				(player[3] != null && player[3].vector3_Velocity.y != 0f)	)
			{
				animator.enabled = true;
				animator.Play("Disappear");
				Destroy(gObj, 0.37f);

				// Clearing the flag makes the hide run only once.
				isDetectEnabled = false;
			}
		}
	}
}
