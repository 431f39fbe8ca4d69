// Stand-in for UnityEngine.GameObject: a named object holding a Transform (or RectTransform) and
// components, woken when it first becomes active in a scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset, keptOnLoad;
		bool active = true;

		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, new Type[0])
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Host.Register(this);
			foreach (Type type in components.Where(t => t != typeof(RectTransform)))
			{
				AddComponent(type);
			}
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool IsAsset
		{
			get { return transform.root.gameObject.asset; }
		}

		public void SetActive(bool value)
		{
			// Only Awake is sent on activation and nothing on deactivation; Unity also sends
			// OnEnable and OnDisable to enabled scripts.
			active = value;
			if (value)
			{
				Host.Wake(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t && c)
				{
					return t;
				}
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found)
		{
			if (!t.gameObject.activeInHierarchy)
			{
				return;
			}
			found.AddRange(t.gameObject.components.Where(c => c).OfType<T>());
			foreach (Transform child in t.children.ToArray())
			{
				Collect(child, found);
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				received |= b.Call(methodName);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				// Unity reports a missing receiver as an error; this only logs a line.
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
			}
		}
	}
}
