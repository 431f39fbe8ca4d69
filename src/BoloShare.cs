/*
 * Opens the Android share sheet through Java interop, either with text alone or with text plus a
 * screenshot of the current frame. The screenshot path waits for the frame to finish rendering. It
 * then writes the image as a PNG file in persistent storage and attaches that file to the send
 * intent. Both paths build an ACTION_SEND intent and start it from the current Unity activity.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class BoloShare : MonoBehaviour
{
    public void Share(string _strShareText)
    {
        ShareTxt(_strShareText);
    }

    public void ShareWithScreenshot(string _strShareText)
    {
        // A coroutine is needed because the capture must wait for end of frame.
        StartCoroutine(PostScreenshot(_strShareText));
    }

    private IEnumerator PostScreenshot(string _txt)
    {
        // ReadPixels copies from the active render target, so capturing before rendering finishes
        // would grab an incomplete frame.
        yield return new WaitForEndOfFrame();         // wait till all rendering and GUI is complete
        int width = Screen.width, height = Screen.height;
        // Reads the full screen into an RGB texture with no mipmaps; Apply is needed before the
        // pixels can be encoded.
        Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        screenShot.Apply();
        byte[] dataToSave = screenShot.EncodeToPNG();
        string path = Path.Combine(Application.persistentDataPath, "share.png");

        // The same file name is reused for every share, so any earlier screenshot is removed
        // before the new one is written.
        if (File.Exists(path))
        {
            File.Delete(path);
        }

        File.WriteAllBytes(path, dataToSave);
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), _txt);

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        // The intent points at the saved file through a file URI, and the MIME type tells
        // receiving apps that it is a PNG.
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + path);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
        intentObject.Call<AndroidJavaObject>("setType", "image/png");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
        // The texture is destroyed only after its bytes are on disk, releasing the screenshot
        // memory.
        Destroy(screenShot);
    }

    private void ShareTxt(string _txt)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), _txt);

        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
