/*
 * Shows a titled message box. Initialize fills in the text and size, then opens the box over a
 * dimmed scene. CloseWindow restores the scene and removes the box once its close animation has
 * had time to run.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window : MonoBehaviour {

	public Animator anim;
	public Text text_Title;
	public Text text_Text;
	public RectTransform rectTransform_Window;

	private Blackdrop blackdrop;

	public void Initialize (string _title, string _text, float _w, float _h) {
		text_Title.text = _title;
		text_Text.text = _text;
		// Callers passing 150, 100 get a box 150 wide and 100 high.
		rectTransform_Window.sizeDelta = new Vector2(_w , _h);
		OpenWindow();
	}

	private void OpenWindow () {
		// The object is activated first so that GetComponentsInChildren and the blackdrop's scene
		// search can find this window's elements.
		gameObject.SetActive(true);
		blackdrop = gameObject.AddComponent<Blackdrop>();
		blackdrop.Initialize(GetComponentsInChildren<Image>(), GetComponentsInChildren<Text>());
		anim.SetTrigger("Open");
	}

	public void CloseWindow (bool _ifPlaySound) {
		if(_ifPlaySound) {
			Sound_Helper.Instance.MakeSound_button_click();
		}
		blackdrop.DestroyBlackdrop();
		anim.SetTrigger("Close");
		// The 0.34 s delay leaves time for the Close animation before the object is destroyed.
		Destroy(gameObject, .34f);
	}

}
