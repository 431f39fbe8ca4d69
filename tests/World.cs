using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>The game in this process, for the tests that reach inside it: the engine and the
/// scripts' static state set back as at launch, PlayerPrefs in a fresh folder.</summary>
public static class World
{
	static string folder;

	public static string Fresh()
	{
		Host.Reset();
		if (folder != null && Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
		foreach (Type type in typeof(Code).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
			{
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
		}
		SceneReseter.Reset_SoloAndMultiplayerMode();
		FieldInfo adsTimer = typeof(MyPluginsManager).GetField("adsTimer", BindingFlags.Static | BindingFlags.NonPublic);
		adsTimer.SetValue(null, typeof(MyPluginsManager).GetField("adsTimeInterval", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
		folder = Path.Combine(Path.GetTempPath(), "game-world-" + Guid.NewGuid().ToString("N"));
		Host.DataPath = folder;
		return folder;
	}

	/// <summary>Starts the example's scenes here and runs to the solo menu.</summary>
	public static void StartGame()
	{
		Scenes.Register();
		Host.Start("Loading");
		Host.Frames(200);
	}

	public static GameObject Find(string name)
	{
		return Host.Objects.Last(g => g.name == name && g.activeInHierarchy);
	}

	public static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	public static void Call(object target, string method)
	{
		target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, null);
	}

	/// <summary>Runs the action with standard output captured, and gives what it printed.</summary>
	public static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	/// <summary>The title and text of the message window on top.</summary>
	public static string Message()
	{
		return Find("Title").GetComponent<UnityEngine.UI.Text>().text + ": " + Find("Text").GetComponent<UnityEngine.UI.Text>().text;
	}
}
