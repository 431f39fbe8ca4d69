/*
 * Exposes the text of the TextMesh components under this object as one string property.
 */
using UnityEngine;

public class SA_Label : MonoBehaviour {

    public string text {
        get {
            if (gameObject == null) {
                return string.Empty;
            }
            // A read returns the first TextMesh found, or an empty string when there is none.
            TextMesh textMesh = gameObject.GetComponentInChildren<TextMesh>();
            if (textMesh != null) {
                return textMesh.text;
            }
            return string.Empty;
        }
        set {
            if (gameObject == null) {
                return;
            }
            // A write sets every child TextMesh, so all copies show the same text.
            TextMesh[] textMeshes = gameObject.GetComponentsInChildren<TextMesh>();
            foreach (TextMesh textMesh in textMeshes) {
                if (textMesh != null) {
                    textMesh.text = value;
                }
            }

        }
    }


}
