// Stand-in for the engine's player loop, scene loading and prefab instancing. Unity has no such
// class: the host program registers its scene builders here, makes prefabs, steps frames and
// feeds taps and clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<Renderer, bool> visible = new Dictionary<Renderer, bool>();
		static bool building;
		static string levelToLoad;
		static bool tapQueued;

		/// <summary>Registers the builder that creates a scene's objects and wires their fields.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes[name] = build;
			sceneOrder.Add(name);
		}

		/// <summary>Loads the first scene at once, as the player does at launch.</summary>
		public static void Start(string sceneName)
		{
			Load(sceneName);
		}

		/// <summary>A prefab: an asset object that is never woken, updated, found or unloaded.</summary>
		public static GameObject Prefab(string name, params Type[] components)
		{
			bool wasBuilding = building;
			building = true;
			GameObject go = new GameObject(name, components);
			go.asset = true;
			building = wasBuilding;
			return go;
		}

		/// <summary>The live objects of the loaded scenes, prefabs left out.</summary>
		public static IEnumerable<GameObject> Objects
		{
			get { return SceneObjects().ToArray(); }
		}

		/// <summary>A touch on the screen in the next frame.</summary>
		public static void Tap()
		{
			tapQueued = true;
		}

		/// <summary>Where PlayerPrefs and Application.persistentDataPath live.</summary>
		public static string DataPath
		{
			set { Application.persistentDataPath = value; PlayerPrefs.Reload(); }
		}

		public static IDictionary<string, int> Prefs
		{
			get { return PlayerPrefs.Values; }
		}

		/// <summary>A click or touch on an object: a UI Button gets it only while active, interactable
		/// and the scene's EventSystem is enabled; any other object gets OnMouseUpAsButton.</summary>
		public static bool Click(GameObject target)
		{
			if (!target || !target.activeInHierarchy)
			{
				return false;
			}
			Button button = target.GetComponent<Button>();
			if (button != null)
			{
				EventSystem events = SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<EventSystem>()).FirstOrDefault(e => e != null);
				if (!button.enabled || !button.interactable || events == null || !events.enabled)
				{
					return false;
				}
				button.onClick.Invoke();
				return true;
			}
			// No Collider is needed here; Unity sends OnMouseUpAsButton only to objects that have
			// one.
			bool received = false;
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
			{
				received |= b.enabled && b.Call("OnMouseUpAsButton");
			}
			return received;
		}

		/// <summary>A listener saved with the scene, as the editor wires one: a public method of a
		/// script called by name with fixed arguments; an instantiated copy calls the copied script.</summary>
		public static void AddPersistentListener(UnityEvent unityEvent, Object target, string methodName, params object[] arguments)
		{
			unityEvent.persistentCalls.Add(new KeyValuePair<Object, KeyValuePair<string, object[]>>(target, new KeyValuePair<string, object[]>(methodName, arguments)));
		}

		/// <summary>What an animation clip does to the scene when its state is played or triggered.</summary>
		public static void AddClip(Animator animator, string state, UnityAction apply)
		{
			animator.clips[state] = apply;
		}

		/// <summary>Runs frames at Application.targetFrameRate.</summary>
		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Frame();
			}
		}

		/// <summary>Forgets every object, scene and saved setting held in memory.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				MarkDestroyed(go);
			}
			objects.Clear();
			scenes.Clear();
			sceneOrder.Clear();
			destroyQueue.Clear();
			visible.Clear();
			Time.Reset();
			Application.Reset();
			levelToLoad = null;
		}

		static void Frame()
		{
			Time.NextFrame();
			Input.mouseDown = tapQueued;
			tapQueued = false;

			StartBehaviours();
			// FixedUpdate runs once a frame before Update and LateUpdate is never sent; Unity runs
			// FixedUpdate zero or more times a frame.
			foreach (string message in new[] { "FixedUpdate", "Update" })
			{
				foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
				{
					if (Running(b))
					{
						b.Call(message);
					}
				}
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.invocations.Count > 0))
			{
				RunInvocations(b);
			}
			foreach (bool endOfFrame in new[] { false, true })
			{
				foreach (MonoBehaviour b in Behaviours().Where(b => b.coroutines.Count > 0))
				{
					foreach (Coroutine c in b.coroutines.Where(c => c.atEndOfFrame == endOfFrame).ToArray())
					{
						// A coroutine on an inactive object is kept and resumes when the object is
						// active again; Unity stops a deactivated object's coroutines.
						if (b && b.gameObject.activeInHierarchy)
						{
							Step(b, c);
						}
					}
				}
			}
			CheckVisibility();
			foreach (KeyValuePair<Object, float> entry in destroyQueue.Where(e => e.Value <= Time.time).ToArray())
			{
				destroyQueue.Remove(entry);
				MarkDestroyed(entry.Key);
			}
			Input.mouseDown = false;
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				Load(name);
			}
		}

		/// <summary>Start runs once, before the first Update after Awake; a scene just loaded gets it
		/// at once, so that it is never seen unstarted.</summary>
		static void StartBehaviours()
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken && !b.started))
			{
				if (Running(b) && !b.started)
				{
					b.started = true;
					b.Call("Start");
				}
			}
		}

		static bool Running(MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void RunInvocations(MonoBehaviour b)
		{
			foreach (MonoBehaviour.Invocation call in b.invocations.ToArray())
			{
				while (b && b.invocations.Contains(call) && call.next <= Time.time + 0.00001f)
				{
					if (call.repeat > 0f)
					{
						call.next += call.repeat;
					}
					else
					{
						b.invocations.Remove(call);
					}
					b.Call(call.method);
				}
			}
		}

		internal static void Step(MonoBehaviour b, Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Log("Exception: " + e);
				more = false;
			}
			if (more)
			{
				// Any yielded value but WaitForEndOfFrame resumes at the next coroutine pass, for
				// a coroutine started in Update later that same frame, unlike Unity's yield null;
				// no wait is timed.
				c.atEndOfFrame = c.routine.Current is WaitForEndOfFrame;
			}
			else
			{
				b.coroutines.Remove(c);
			}
		}

		internal static void LoadLevel(string name)
		{
			levelToLoad = name;
		}

		static void Load(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.Log("Scene '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in SceneObjects().Where(g => !g.transform.root.gameObject.keptOnLoad).ToArray())
			{
				MarkDestroyed(go);
			}
			MonoBehaviour[] survivors = Behaviours().ToArray();
			building = true;
			try
			{
				scenes[name]();
			}
			finally
			{
				building = false;
			}
			Application.loadedLevelName = name;
			Time.LevelLoaded();
			foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null).ToArray())
			{
				Wake(go);
			}
			foreach (MonoBehaviour b in survivors)
			{
				if (Running(b))
				{
					// The number passed is the scene's place in AddScene order, not a build index:
					// with Menu then Game added, loading Game passes 1.
					b.Call("OnLevelWasLoaded", sceneOrder.IndexOf(name));
				}
			}
			StartBehaviours();
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(g => !g.destroyed && !g.IsAsset);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b).ToArray();
		}

		internal static void Wake(GameObject go)
		{
			if (building || !go.activeInHierarchy || go.IsAsset)
			{
				return;
			}
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!b.awoken && b)
				{
					b.awoken = true;
					b.Call("Awake");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Wake(child.gameObject);
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				}
				methods[key] = found;
			}
			return found;
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			if (obj)
			{
				destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
			}
		}

		static void MarkDestroyed(Object obj)
		{
			if (!obj)
			{
				return;
			}
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					MarkDestroyed(child.gameObject);
				}
				go.transform.parent?.children.Remove(go.transform);
				// No script gets the OnDestroy message Unity sends when an object is destroyed.
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
				objects.Remove(go);
			}
			else if (obj is Transform t)
			{
				// Destroying a Transform destroys its whole GameObject here; Unity refuses with an
				// error.
				MarkDestroyed(t.gameObject);
				return;
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
			obj.destroyed = true;
		}

		/// <summary>Copies a whole hierarchy: public fields copied, references into the copied
		/// hierarchy pointed at the copies; the copy is a scene object, active and woken at once.</summary>
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
			{
				CopyFields(pair.Key, pair.Value, map);
			}
			building = wasBuilding;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Wake(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name + (parent == null ? "(Clone)" : ""), source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.SetActive(source.activeSelf);
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			if (source.transform is RectTransform rect)
			{
				RectTransform copyRect = (RectTransform)copy.transform;
				copyRect.sizeDelta = rect.sizeDelta;
				copyRect.offsetMin = rect.offsetMin;
				copyRect.offsetMax = rect.offsetMax;
			}
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				map[c] = copy.AddComponent(c.GetType());
			}
			foreach (Transform child in source.transform.children)
			{
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b)
			{
				((Behaviour)to).enabled = b.enabled;
			}
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields marked SerializeField are skipped, while Unity copies them,
					// and property backing fields are copied, while Unity skips them unless
					// marked.
					if (f.IsPublic && !f.IsNotSerialized || f.Name.Contains("k__BackingField"))
					{
						f.SetValue(to, CopyValue(f.GetValue(from), map));
					}
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
			{
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			}
			if (value is UnityEvent unityEvent)
			{
				UnityEvent copy = (UnityEvent)Activator.CreateInstance(value.GetType());
				copy.persistentCalls = unityEvent.persistentCalls.Select(c => new KeyValuePair<Object, KeyValuePair<string, object[]>>((Object)CopyValue(c.Key, map), c.Value)).ToList();
				return copy;
			}
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				if (array.Rank == 1)
				{
					for (int i = 0; i < array.Length; i++)
					{
						copy.SetValue(CopyValue(array.GetValue(i), map), i);
					}
				}
				return copy;
			}
			// Any other reference, a List or a plain class instance, ends up shared by original
			// and copy; Unity's serialization gives the copy its own.
			return value;
		}

		static void CheckVisibility()
		{
			Camera cam = Camera.main;
			if (cam == null)
			{
				return;
			}
			Rect view = cam.ViewRect();
			foreach (Renderer r in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Renderer>().ToArray())
			{
				Bounds bounds = r.bounds;
				// Only Camera.main is checked, on x and y; OnBecameVisible is never sent, and
				// OnBecameInvisible only to a renderer seen in an earlier frame.
				bool seen = r.enabled && bounds.max.x >= view.xMin && bounds.min.x <= view.xMax && bounds.max.y >= view.yMin && bounds.min.y <= view.yMax;
				if (visible.TryGetValue(r, out bool was) && was && !seen)
				{
					foreach (MonoBehaviour b in r.gameObject.components.OfType<MonoBehaviour>().ToArray())
					{
						b.Call("OnBecameInvisible");
					}
				}
				visible[r] = seen;
			}
		}
	}
}
