// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): there is no device
// here, so each object records the calls made on it, and startActivity writes the intent it is
// given to standard output.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;
		readonly object[] args;
		readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			this.args = args;
		}

		/// <summary>Builder-style calls (Intent.setAction, putExtra, setType) answer the object itself.</summary>
		public T Call<T>(string methodName, params object[] args)
		{
			calls.Add(new KeyValuePair<string, object[]>(methodName, args));
			return this is T self ? self : default(T);
		}

		public void Call(string methodName, params object[] args)
		{
			calls.Add(new KeyValuePair<string, object[]>(methodName, args));
			if (methodName == "startActivity")
			{
				System.Console.WriteLine("start activity: " + args[0]);
			}
		}

		public override string ToString()
		{
			if (calls.Count == 0)
			{
				return className + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : "");
			}
			return className + " {" + string.Join("; ", calls.Select(c => c.Key + " " + string.Join(" = ", c.Value))) + "}";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className) : base(className)
		{
			this.className = className;
		}

		/// <summary>A static field reads as its qualified name, or as an object of that name.</summary>
		public T GetStatic<T>(string fieldName)
		{
			object value = typeof(T) == typeof(string) ? (object)(className + "." + fieldName) : new AndroidJavaObject(className + "." + fieldName);
			return (T)value;
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)(object)new AndroidJavaObject(className + "." + methodName, args);
		}
	}
}
