// Stand-in for UnityEngine.Object, Component, Behaviour and MonoBehaviour: a destroyed object
// compares equal to null, messages (Awake, Start, Update, ...) are found by name as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : (other == null && !this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj)
		{
			Host.DestroyLater(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Host.DestroyLater(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				go.transform.root.gameObject.keptOnLoad = true;
			}
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, position, rotation);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			// Only components are searched, so asking for GameObject gives an empty array; Unity
			// returns the active GameObjects.
			return Host.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Changing enabled sends no OnEnable or OnDisable, which Unity would send.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum Space
	{
		World,
		Self
	}

	public sealed class Coroutine
	{
		internal readonly IEnumerator routine;
		internal bool atEndOfFrame;

		internal Coroutine(IEnumerator routine)
		{
			this.routine = routine;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Invocation> invocations = new List<Invocation>();

		internal sealed class Invocation
		{
			public string method;
			public float next;
			public float repeat;
		}

		public void Invoke(string methodName, float time)
		{
			invocations.Add(new Invocation { method = methodName, next = Time.time + time, repeat = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invocations.Add(new Invocation { method = methodName, next = Time.time + time, repeat = repeatRate });
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			coroutines.Add(c);
			Host.Step(this, c);
			return c;
		}

		internal bool Call(string method, params object[] args)
		{
			MethodInfo m = Host.FindMethod(GetType(), method, args.Length);
			if (m == null)
			{
				return false;
			}
			try
			{
				// A message returning IEnumerator, such as a coroutine Start, only builds its
				// iterator here and none of its body runs; Unity runs it as a coroutine.
				m.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log("Exception: " + e.InnerException);
			}
			return true;
		}
	}
}
