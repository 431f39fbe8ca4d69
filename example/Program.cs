// The host's part: starts the game at its first scene and plays it from typed commands, one a line.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		// GAME_DATA overrides where game data goes. When it is unset or empty, the path falls back
		// to a "BirdClimbGame" folder under the user's local application data.
		string data = Environment.GetEnvironmentVariable("GAME_DATA");
		if (string.IsNullOrEmpty(data))
		{
			data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BirdClimbGame");
		}
		// DataPath is set and every scene is registered before Host.Start, because Start names
		// "Loading", which has to be one of the names added in Scenes.Register.
		Host.DataPath = data;
		Scenes.Register();
		Host.Start("Loading");

		string line;
		// Each input line is one command, and the loop ends when input ends (ReadLine returns
		// null).
		while ((line = Console.ReadLine()) != null)
		{
			// Splits into at most two parts, the command word and the rest of the line. The rest
			// is trimmed again below, so a name can keep its inner spaces.
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			string argument = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
			case "frames":
				// Non-numbers and negative counts are refused. "frames 0" is accepted.
				if (int.TryParse(argument, out int count) && count >= 0)
				{
					Host.Frames(count);
				}
				else
				{
					Console.WriteLine("error: frames takes a number");
				}
				break;
			case "tap":
				// Each tap also advances one frame, so "tap" moves time forward even with no
				// "frames" command after it.
				Host.Tap();
				Host.Frames(1);
				break;
			case "click":
				Click(argument);
				break;
			case "show":
				Show();
				break;
			case "prefs":
				foreach (var pref in Host.Prefs)
				{
					Console.WriteLine(pref.Key + " = " + pref.Value);
				}
				break;
			case "seed":
				if (int.TryParse(argument, out int seed))
				{
					// Seeding Unity's random generator makes a replay of the same commands
					// reproduce the same random choices.
					UnityEngine.Random.InitState(seed);
				}
				else
				{
					Console.WriteLine("error: seed takes a number");
				}
				break;
			default:
				Console.WriteLine("error: unknown command '" + words[0] + "' (frames N, tap, click NAME, show, prefs, seed N)");
				break;
			}
		}
	}

	/// <summary>Clicks the topmost active object of that name that holds a button.</summary>
	static void Click(string name)
	{
		// Only objects active in the hierarchy that carry a Button or a DefaultPreviewButton
		// qualify. LastOrDefault takes the last match in Host.Objects order.
		GameObject target = Host.Objects.LastOrDefault(g => g.name == name && g.activeInHierarchy && (g.GetComponent<Button>() != null || g.GetComponent<DefaultPreviewButton>() != null));
		if (target == null)
		{
			Console.WriteLine("error: no button named '" + name + "' on screen");
		}
		else if (!Host.Click(target))
		{
			Console.WriteLine("click " + name + ": not taken");
		}
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		// The snapshot is taken once so that all three passes below list the same set of objects.
		GameObject[] shown = Host.Objects.Where(g => g.activeInHierarchy).ToArray();
		// UI objects are the ones with a RectTransform. An object is printed only if it has
		// enabled text, an enabled image with a sprite, or a button; otherwise "what" stays empty
		// and the object is skipped.
		foreach (GameObject g in shown.Where(g => g.transform is RectTransform))
		{
			Text text = g.GetComponent<Text>();
			Image image = g.GetComponent<Image>();
			Button button = g.GetComponent<Button>();
			string what = "";
			if (text != null && text.enabled)
			{
				what += " text \"" + text.text + "\"";
			}
			if (image != null && image.enabled && image.sprite != null)
			{
				what += " image " + image.sprite.name;
			}
			if (button != null)
			{
				what += button.interactable ? " button" : " button (not interactable)";
			}
			if (what != "")
			{
				Console.WriteLine("  ui " + g.name + ":" + what);
			}
		}
		// World sprites exclude players and, through the parent check, a player's child sprites
		// such as the hat. Players are printed in their own pass below.
		foreach (GameObject g in shown.Where(g => !(g.transform is RectTransform) && g.GetComponent<Player>() == null))
		{
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.enabled && sprite.sprite != null && g.transform.parent?.GetComponent<Player>() == null)
			{
				Console.WriteLine("  sprite " + g.name + ": " + sprite.sprite.name + " at " + (Vector2)g.transform.position);
			}
		}
		foreach (Player p in shown.Select(g => g.GetComponent<Player>()).Where(p => p != null))
		{
			// The "?." leaves the name empty when a player's character or hat sprite is null,
			// instead of failing.
			Console.WriteLine("  player " + p.name + ": at " + (Vector2)p.transform.position + " iState " + p.iState + " character " + p.spriteRenderer_Character.sprite?.name + " hat " + p.spriteRenderer_Hat.sprite?.name);
		}
	}
}
