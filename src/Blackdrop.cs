/*
 * Dims the scene behind a window and later undoes the dimming. Initialize saves and tints the main
 * camera background and records the colour of every active SpriteRenderer, Image and Text. It then
 * paints them all flat grey and puts back the colours of the window's own images and texts, so
 * only the window stays bright. DestroyBlackdrop restores the saved camera and scene colours.
 * Initialize must run before DestroyBlackdrop, and nested blackdrops undo correctly only when
 * destroyed in reverse order of creation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blackdrop : MonoBehaviour {

	private SpriteRenderer[] a_SpriteRenderer;
	private Image[] a_Image;
	private Text[] a_Text;
	private Color[] a_Color_SpriteRenderer;
	private Color[] a_Color_Image;
	private Color[] a_Color_Text;
	private Color[] a_Color_ImageInForeground;
	private Color[] a_Color_TextInForeground;
	/// <summary>
	/// Alpha is 1, so the camera tint keeps alpha: white (1,1,1) becomes (0.75,0.75,0.75). Used as
	/// a flat colour on the renderers, it replaces their own tint and alpha.
	/// </summary>
	private Color targetColor = new Color(0.75f, 0.75f, 0.75f);
	private Camera cam;
	private Color colorCam;
	private bool isCameraColorChanged;
	private int i;

	public void Initialize (Image[] _a_Image_InForeground, Text[] _a_Text_InForeground) {
		if(CameraManager.Instance != null) {
			// The previous flag is kept so DestroyBlackdrop can hand it back. When an outer
			// blackdrop has already tinted the camera, the tint is skipped so the background is
			// not darkened twice.
			isCameraColorChanged = CameraManager.Instance.isColorChanged;
			CameraManager.Instance.isColorChanged = true;
			cam = Camera.main;
			colorCam = cam.backgroundColor;
			if(!isCameraColorChanged) {
				cam.backgroundColor = colorCam * targetColor;
			}
		}
		// The window's children are active by now, so they are found here too and greyed along
		// with everything else until the last two loops.
		a_SpriteRenderer = FindObjectsOfType<SpriteRenderer>();
		a_Image = FindObjectsOfType<Image>();
		a_Text = FindObjectsOfType<Text>();
		a_Color_SpriteRenderer = new Color[a_SpriteRenderer.Length];
		a_Color_Image = new Color[a_Image.Length];
		a_Color_Text = new Color[a_Text.Length];
		a_Color_ImageInForeground = new Color[_a_Image_InForeground.Length];
		a_Color_TextInForeground = new Color[_a_Text_InForeground.Length];
		for(i = 0; i < a_SpriteRenderer.Length; i++) {
			a_Color_SpriteRenderer[i] = a_SpriteRenderer[i].color;
		}
		for(i = 0; i < a_Image.Length; i++) {
			a_Color_Image[i] = a_Image[i].color;
		}
		for(i = 0; i < a_Text.Length; i++) {
			a_Color_Text[i] = a_Text[i].color;
		}
		for(i = 0; i < _a_Image_InForeground.Length; i++) {
			a_Color_ImageInForeground[i] = _a_Image_InForeground[i].color;
		}
		for(i = 0; i < _a_Text_InForeground.Length; i++) {
			a_Color_TextInForeground[i] = _a_Text_InForeground[i].color;
		}
		for(i = 0; i < a_SpriteRenderer.Length; i++) {
			a_SpriteRenderer[i].color = targetColor;
		}
		for(i = 0; i < a_Image.Length; i++) {
			a_Image[i].color = targetColor;
		}
		for(i = 0; i < a_Text.Length; i++) {
			a_Text[i].color = targetColor;
		}
		// These loops undo the grey on the window's own elements. Because those elements are also
		// in the scene arrays, DestroyBlackdrop's restore of the scene arrays covers them as well.
		for(i = 0; i < _a_Image_InForeground.Length; i++) {
			_a_Image_InForeground[i].color = a_Color_ImageInForeground[i];
		}
		for(i = 0; i < _a_Text_InForeground.Length; i++) {
			_a_Text_InForeground[i].color = a_Color_TextInForeground[i];
		}
	}

	public void DestroyBlackdrop () {
		if(CameraManager.Instance != null) {
			cam.backgroundColor = colorCam;
			CameraManager.Instance.isColorChanged = isCameraColorChanged;
		}
		for(i = 0; i < a_SpriteRenderer.Length; i++) {
			a_SpriteRenderer[i].color = a_Color_SpriteRenderer[i];
		}
		for(i = 0; i < a_Image.Length; i++) {
			a_Image[i].color = a_Color_Image[i];
		}
		for(i = 0; i < a_Text.Length; i++) {
			a_Text[i].color = a_Color_Text[i];
		}
	}

}
