/*
 * Fades a full-screen image to opaque, loads a scene by name, then fades the image back out. The
 * overlay object is kept alive across the load and destroyed at the end. Awake hides the overlay,
 * and either overload shows it and starts the coroutine; the shorter one reuses the inspector's
 * color and duration.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SceneLoader : MonoBehaviour
{
    public static SceneLoader Instance;

    public Image fadeImage;
    public float fadeDuration;
    public Color fadeColor;

    public GameObject gObj;

    void Awake()
    {
        Instance = this;
        this.gObj.SetActive(false);
    }

    public void FadeAndLoadScene(string _sceneName, float _fadeTime, ref Color _fadeColor)
    {
        this.fadeColor = _fadeColor;
        this.fadeDuration = _fadeTime;
        this.gObj.SetActive(true);

        StartCoroutine(FadeAndLoad(_sceneName));
    }

    public void FadeAndLoadScene(string _sceneName)
    {
        this.gObj.SetActive(true);
        StartCoroutine(FadeAndLoad(_sceneName));
    }
	
	/// <summary>
    /// Using lambda Expression will cause Null Refernce Exception. Do not use.
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    IEnumerator FadeAndLoad(string level)
    {
        // Without this, loading the scene would destroy the overlay before the fade-in could run.
        DontDestroyOnLoad(this.gObj);

        this.fadeColor.a = 0f;
        this.fadeImage.color = this.fadeColor;

        yield return null;

        // Fade-out
        float time = 0f;
        while (time < this.fadeDuration)
        {
            time += Time.deltaTime;
            // On the last frame, time divided by duration can exceed 1. The assignment after the
            // loop pins alpha at exactly 1, and with a zero duration the loop is skipped entirely.
            this.fadeColor.a = Mathf.SmoothStep(0, 1, time / this.fadeDuration);	// from Time.deltaTime to Timer
            this.fadeImage.color = this.fadeColor;
            yield return null;
        }

        this.fadeColor.a = 1f;
        this.fadeImage.color = this.fadeColor;
        yield return null;

        Application.LoadLevel(level);
        yield return null;				// do not using Application.LoadLevelAsync, otherwise OnLevelWasLoaded in ControlAdsVisibility.cs cannot be called!!!

		yield return null;

        // Fade-in
        time = 0f;
        while (time < this.fadeDuration)
        {
            time += Time.deltaTime;
			this.fadeColor.a = Mathf.SmoothStep(1, 0, time / this.fadeDuration);	// from Time.deltaTime to Timer
            this.fadeImage.color = this.fadeColor;
            yield return null;
        }

        this.fadeColor.a = 0f;
        this.fadeImage.color = this.fadeColor;


		// Destroying the overlay means the singleton's gObj is gone, so later calls cannot reuse
		// it.
		Destroy (this.gObj);
    }
}
