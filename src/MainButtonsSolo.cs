/*
 * Sets up the solo menu buttons and their slide-in and slide-out animations. GUI_Manager calls
 * Initialize_OnStart once to attach listeners; calling it again would add duplicate handlers.
 * Appear and Disappear start the animations. The On333msOf calls finish them by turning the
 * animator off, restoring input or hiding the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MainButtonsSolo : MonoBehaviour
{
    public Animator animator;
    public GameObject gObj;
    public RectTransform rectTrans;
    public Button buttonStart;
    public Button buttonLeaderboard;
    public Button buttonMenu;

    public Animator animatorButtonMenu;
    public Button buttonMenuItem_Background;
    public Button buttonMenuItem_Characters;
    public Button buttonMenuItem_Multiplayer;
    public Button buttonMenuItem_Settings;
    public Button buttonMenuItem_NoAds;
    public Button buttonMenuItem_Achievement;

    public void Initialize_OnStart()
    {
        buttonStart.onClick.AddListener(() => { GUI_Manager.Instance.OnButtonStartClick(); });
        buttonLeaderboard.onClick.AddListener(() => { Sound_Helper.Instance.MakeSound_button_click(); MyPluginsManager.Instance.leaderboardAndAchievement.ShowGameCenterGUI(); });
        // The menu animator stays off until the first menu press, then each press fires the Slide
        // trigger.
        buttonMenu.onClick.AddListener(() => {
            if (!animatorButtonMenu.enabled)
            {
                animatorButtonMenu.enabled = true;
            }

            Sound_Helper.Instance.MakeSound_button_click();
            animatorButtonMenu.SetTrigger("Slide");
        });

        buttonMenuItem_Background.onClick.AddListener(() => { animatorButtonMenu.SetTrigger("Slide_In"); });
        // The scene-changing items reset shared solo and multiplayer state before loading their
        // scene.
        buttonMenuItem_Characters.onClick.AddListener(() => { SceneReseter.Reset_SoloAndMultiplayerMode(); SceneLoader.Instance.FadeAndLoadScene("CharacterSelector"); });
        buttonMenuItem_Multiplayer.onClick.AddListener(() => { SceneReseter.Reset_SoloAndMultiplayerMode(); SceneLoader.Instance.FadeAndLoadScene("MultiplayerMode"); });
        buttonMenuItem_Settings.onClick.AddListener(() => { SceneReseter.Reset_SoloAndMultiplayerMode(); SceneLoader.Instance.FadeAndLoadScene("Settings"); });

        // When the no-ads purchase flag is set, the no-ads item is removed instead of wired up.
        if (PlayerPrefs.GetInt("KeyIAP_NoAds", 0) == 0)
        {
            buttonMenuItem_NoAds.onClick.AddListener(() => { WindowHelper.Instance.CreateWindow_IAP(); });
        }
        else
        {
            Destroy(buttonMenuItem_NoAds.gameObject);
        }

        buttonMenuItem_Achievement.onClick.AddListener(() => { MyPluginsManager.Instance.leaderboardAndAchievement.ShowAchievementGUI(); });
    }
    public void AppearDirectly()
    {
        // Places the buttons at their final position without animation, for the first screen.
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
        // Buttons become clickable only after the appear animation, so a fast tap cannot land
        // mid-slide.
        SetInteractable(true);
    }

    public void Disappear()
    {
        animator.enabled = true;
        animator.Play("Disappear");
        SetInteractable(false);
    }

    public void On333msOf_Disappear()
    {
        gObj.SetActive(false);
    }

    /// <summary>
    /// Covers only Start, Leaderboard and Menu; the menu items keep their own state.
    /// </summary>
    public void SetInteractable(bool _interactable)
    {
        buttonStart.interactable = _interactable;
        buttonLeaderboard.interactable = _interactable;
        buttonMenu.interactable = _interactable;
    }
}
