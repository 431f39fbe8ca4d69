/*
 * Settings screen that wires its buttons: an audio toggle saved in PlayerPrefs, sharing through
 * the persistent share helper, links opened in the browser, and an exit back to the stage scene.
 * The audio state is 0 or 1. It picks both the normal and pressed button sprites from two-element
 * arrays, so both arrays need two entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings_GUI_Manager : MonoBehaviour
{
    public Button button_Audio;
    public Button button_Share;
    public Button button_Rate;
    public Button button_FindUsOnFacebook;
    public Button button_FindUsOnTwitter;
    public Button button_MoreRaltetroGames;
    public Button button_Exit;

    public Image image_AudioButton;
    private int isAudioOff;
    public Sprite[] a_Sprite_AudioButton_0 = new Sprite[2];
    public Sprite[] a_Sprite_AudioButton_1 = new Sprite[2];

    private void Start()
    {
        isAudioOff = PlayerPrefs.GetInt("Settings_Is_Audio_OFF", 0);
        // Pressed artwork goes through SpriteState, so it is rebuilt whenever the state changes.
        image_AudioButton.sprite = a_Sprite_AudioButton_0[isAudioOff];
        SpriteState spriteState = new SpriteState();
        spriteState.pressedSprite = a_Sprite_AudioButton_1[isAudioOff];
        button_Audio.spriteState = spriteState;

        button_Audio.onClick.AddListener(() => { ButtonOnClick_Audio(); });
        button_Share.onClick.AddListener(() => { ButtonOnClick_Share(); });
        button_Rate.onClick.AddListener(() => { ButtonOnClick_Rate(); });
        button_FindUsOnFacebook.onClick.AddListener(() => { ButtonOnClick_FindUsOnFacebook(); });
        button_FindUsOnTwitter.onClick.AddListener(() => { ButtonOnClick_FindUsOnTwitter(); });
        button_MoreRaltetroGames.onClick.AddListener(() => { ButtonOnClick_MoreRaltetroGames(); });
        button_Exit.onClick.AddListener(() => { ButtonOnClick_Exit(); });
    }

    private void ButtonOnClick_Audio()
    {
        // XOR with 1 flips the state between 0 and 1.
        isAudioOff = isAudioOff ^ 1;
        PlayerPrefs.SetInt("Settings_Is_Audio_OFF", isAudioOff);
        // The sound helper rereads the saved setting before the click plays, so the click follows
        // the new setting.
        Sound_Helper.Instance.LoadPlayerPrefs();
        Sound_Helper.Instance.MakeSound_button_click();
        image_AudioButton.sprite = a_Sprite_AudioButton_0[isAudioOff];
        SpriteState spriteState = new SpriteState();
        spriteState.pressedSprite = a_Sprite_AudioButton_1[isAudioOff];
        button_Audio.spriteState = spriteState;
    }

    private void ButtonOnClick_Share()
    {
        Sound_Helper.Instance.MakeSound_button_click();
        // Depends on MyPluginsManager's Start having added the share component.
        MyPluginsManager.Instance.boloShare.Share("Bolo Bird is an awesome arcade game. Check it out. @raltetroGames https://play.google.com/store/apps/details?id=com.raltetro.bolobird");
    }

    private void ButtonOnClick_Rate()
    {
        Sound_Helper.Instance.MakeSound_button_click();
        // The rate, social and more-games buttons open fixed store and social-page addresses.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.raltetro.bolobird");
    }

    private void ButtonOnClick_FindUsOnFacebook()
    {
        Sound_Helper.Instance.MakeSound_button_click();
        Application.OpenURL("https://www.facebook.com/raltetroGames");
    }

    private void ButtonOnClick_FindUsOnTwitter()
    {
        Sound_Helper.Instance.MakeSound_button_click();
        Application.OpenURL("https://twitter.com/raltetroGames");
    }

    private void ButtonOnClick_MoreRaltetroGames()
    {
        Sound_Helper.Instance.MakeSound_button_click();
        Application.OpenURL("http://play.google.com/store/search?q=pub:raltetro");
    }

    private void ButtonOnClick_Exit()
    {
        Sound_Helper.Instance.MakeSound_button_click();
        // Shared mode state is reset before the stage scene loads.
        SceneReseter.Reset_SoloAndMultiplayerMode();
        SceneLoader.Instance.FadeAndLoadScene("stage_1");
    }
}
