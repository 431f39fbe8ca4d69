/*
 * Holds the Start, Exit and Menu buttons and plays their panel's appear and disappear animations.
 * GUI_Manager_ForMultiPlayer calls Initialize_OnStart once and triggers Appear or Disappear. About
 * 0.37 s later it calls the matching On333msOf method, which stops the animator and either
 * re-enables the buttons or hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainButtonsMultiplayer : MonoBehaviour
{
	public Animator animator;
	public GameObject gObj;
	public RectTransform rectTrans;
	public Button buttonStart;
	public Button buttonExit;
	public Button buttonMenu;
	public GameObject gObjModeAndCharactersSettings;
	public StageManager managerStage;

	public void Initialize_OnStart()
	{
		buttonStart.onClick.AddListener(()=>GUI_Manager_ForMultiPlayer.Instance.ButtonOnClick_Start());
		buttonExit.onClick.AddListener(()=>{
			// Disabled first so a second click can't start another load.
			buttonExit.interactable = false;
			Sound_Helper.Instance.MakeSound_button_click();
			SceneReseter.Reset_SoloAndMultiplayerMode();
			SceneLoader.Instance.FadeAndLoadScene("stage_1");
		});
		buttonMenu.onClick.AddListener(()=>{
			managerStage.Stop();
			Sound_Helper.Instance.MakeSound_button_click();
			gObjModeAndCharactersSettings.SetActive(true);
		});
	}

	public void AppearDirectly()
	{
		rectTrans.anchoredPosition = new Vector2(0, 18);
	}

	public void Appear()
	{
		gObj.SetActive(true);
		animator.enabled = true;
		animator.Play("Appear");
	}

	public void On333msOf_Appear()
	{
		animator.enabled = false;
		SetInteractable(true);
	}

	public void Disappear()
	{
		animator.enabled = true;
		animator.Play("Disappear");
		// Input is blocked as the animation starts; the panel is deactivated only later, by
		// On333msOf_Disappear.
		SetInteractable(false);
	}

	public void On333msOf_Disappear()
	{
		gObj.SetActive(false);
	}

	public void SetInteractable(bool _interactable)
	{
		buttonStart.interactable = _interactable;
		buttonExit.interactable = _interactable;
		buttonMenu.interactable = _interactable;
	}
}
