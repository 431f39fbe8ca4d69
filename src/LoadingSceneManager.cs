/*
 * Fades the logo and background from black to white over 0.3 s along a SmoothStep curve, sets
 * exact white, then loads the first stage after 1.7 s.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingSceneManager : MonoBehaviour 
{
	public Image imageLogo;
	public Image imageCanvas;

	private Color fadeColor = Color.black;
	private float fadeDuration = 0.3f;

	void Start () {
		StartCoroutine(	BlackScreenFadeOut());
	}

	IEnumerator BlackScreenFadeOut()
	{
		float time = 0f;
		while (time < fadeDuration) 
		{
			time += Time.deltaTime;
			// SmoothStep clamps its input, so a last frame whose time overshoots fadeDuration
			// still gives 1.
			fadeColor.r = Mathf.SmoothStep(0, 1, time / fadeDuration);
			fadeColor.g = fadeColor.r;
			fadeColor.b = fadeColor.r;
			imageLogo.color = fadeColor;
			imageCanvas.color = fadeColor;
			yield return null;
		}

		fadeColor.r = 1;
		fadeColor.g = 1;
		fadeColor.b = 1;
		imageLogo.color = fadeColor;
		imageCanvas.color = fadeColor;

		Invoke("LoadLevel", 1.7f);
	}

	private void LoadLevel()
	{
		SceneLoader.Instance.FadeAndLoadScene("stage_1");
	}
}
