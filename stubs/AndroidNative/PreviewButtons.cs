// Stand-in for the Android Native plugin's preview helpers: DefaultPreviewButton raises ActionClick
// when clicked, PreviewScreenUtil gives an object's renderer bounds on screen in pixels, and
// ScreenPosition names the nine screen anchors.
using System;
using UnityEngine;

public class DefaultPreviewButton : MonoBehaviour
{
	public event Action ActionClick = delegate { };

	void OnMouseUpAsButton()
	{
		ActionClick();
	}
}

public static class PreviewScreenUtil
{
	public static Rect getObjectBounds(GameObject go)
	{
		Bounds bounds = go.GetComponent<Renderer>().bounds;
		Vector3 min = Camera.main.WorldToScreenPoint(bounds.min);
		Vector3 max = Camera.main.WorldToScreenPoint(bounds.max);
		return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
	}
}

public enum ScreenPosition
{
	UpperLeft,
	UpperMiddle,
	UpperRight,
	Left,
	Middle,
	Right,
	LowerLeft,
	LowerMiddle,
	LowerRight
}
