/*
 * A title TextMesh and a matching shadow; the static text property looks up the first SA_StatusBar
 * in the scene on every access.
 */
using UnityEngine;

public class SA_StatusBar : MonoBehaviour {
    public TextMesh title;
    public TextMesh shadow;

    public void SetText(string text) {
        title.text = text;
        shadow.text = text;
    }

    public static string text {
        get {
            SA_StatusBar bar = FindObjectOfType<SA_StatusBar>();
            // With no status bar present, reads give an empty string and writes do nothing.
            if (bar == null) {
                return string.Empty;
            }
            return bar.title.text;

        }
        set {
            SA_StatusBar bar = FindObjectOfType<SA_StatusBar>();
            if (bar == null) {
                return;
            }

            bar.SetText(value);
        }
    }
}
