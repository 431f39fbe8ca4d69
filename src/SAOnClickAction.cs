/*
 * Base for click behaviours: Awake subscribes OnClick to a DefaultPreviewButton on the same
 * object, if one exists.
 */
using UnityEngine;

public abstract class  SAOnClickAction : MonoBehaviour {

    void Awake()
    {
        DefaultPreviewButton btn = GetComponent<DefaultPreviewButton>();
        if (btn != null) {
            btn.ActionClick += OnClick;
        }
    }
    protected abstract void OnClick();
}
