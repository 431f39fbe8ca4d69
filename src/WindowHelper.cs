/*
 * Creates pop-up windows under the canvas from prefabs and hands each one to its own open method.
 * Instance is set in Awake so other scripts can reach this helper.
 */
using UnityEngine;

public class WindowHelper : MonoBehaviour {
	public static WindowHelper Instance;
	public Transform transform_Canvas;
	public RectTransform prefab_IAPWindow;
	public RectTransform prefab_Window;
	public RectTransform prefab_WindowPleaseRateUs;

	void Awake () {
		Instance = this;
	}

	public void CreateWindow (string _title, string _text, float _w, float _h) {
		RectTransform _r = Instantiate(prefab_Window, transform_Canvas.position, Quaternion.identity) as RectTransform;
		_r.SetParent(transform_Canvas);
		// Zero offsets make the rect fill its anchors inside the canvas, and the scale is reset to
		// 1 after reparenting.
		_r.offsetMin = Vector2.zero;
		_r.offsetMax = Vector2.zero;
		_r.localScale = Vector3.one;
		// Moving the window to the last sibling draws it above the canvas's other children.
		_r.SetAsLastSibling();
		_r.GetComponent<Window>().Initialize(_title, _text, _w, _h);
	}
	public void CreatWindow_PleaseRateUs () {
		RectTransform _r = Instantiate(prefab_WindowPleaseRateUs, transform_Canvas.position, Quaternion.identity) as RectTransform;
		_r.SetParent(transform_Canvas);
		_r.offsetMin = Vector2.zero;
		_r.offsetMax = Vector2.zero;
		_r.localScale = Vector3.one;
		_r.SetAsLastSibling();
		_r.GetComponent<Window_PleaseRateUs>().OpenWindow();
	}
	public void CreateWindow_IAP () {
		// Only one purchase window is allowed at a time. Instance is set by that window's Awake
		// and compares equal to null once the window is destroyed.
		if(Window_IAP.Instance != null) {
			return;
		}
		RectTransform _r = Instantiate(prefab_IAPWindow, transform_Canvas.position, Quaternion.identity) as RectTransform;
		_r.SetParent(transform_Canvas);
		_r.offsetMin = Vector2.zero;
		_r.offsetMax = Vector2.zero;
		_r.localScale = Vector3.one;
		_r.SetAsLastSibling();
		_r.GetComponent<Window_IAP>().OpenWindow();
	}
}
