// Stand-in for Unity UI (Graphic, Image, Text, Button), UnityEvent and the EventSystem: nothing is
// drawn; a click reaches a Button through Host.Click under the rules the EventSystem keeps.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		internal List<KeyValuePair<Object, KeyValuePair<string, object[]>>> persistentCalls = new List<KeyValuePair<Object, KeyValuePair<string, object[]>>>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (KeyValuePair<Object, KeyValuePair<string, object[]>> call in persistentCalls.ToArray())
			{
				// Skips a persistent call whose target is not a live MonoBehaviour, where Unity
				// can call methods on any Object, a GameObject included.
				if (call.Key is MonoBehaviour target && target)
				{
					target.Call(call.Value.Key, call.Value.Value);
				}
			}
			foreach (UnityAction call in listeners.ToArray())
			{
				try
				{
					call();
				}
				catch (System.Exception e)
				{
					Debug.Log("Exception: " + e);
				}
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}

	public class EventSystem : UIBehaviour
	{
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Named by a script's using directive only; loading goes through Application.LoadLevel.</summary>
	public static class SceneManager
	{
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }

		public void SetNativeSize()
		{
			if (sprite != null && rectTransform != null)
			{
				rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
			}
		}
	}

	public class Text : Graphic
	{
		public string text { get; set; }
	}

	public struct SpriteState
	{
		public Sprite pressedSprite { get; set; }
	}

	public class Button : UIBehaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		public bool interactable { get; set; } = true;
		public SpriteState spriteState { get; set; }
	}
}
