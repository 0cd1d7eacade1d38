/*
 * Runs the game from text lines. Begin resets the Host with a prefs file, marks the device online
 * when asked, then registers and loads the scene and runs one frame. Run turns each line into
 * touches, clicks, keys, text, object moves, collisions or wheel speeds. The loads field holds the
 * Host.Loads count that was last reported, so Changes reports each scene load once, and it reports
 * a quit ahead of any load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using StandIn;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The start's input commands, one a line; coordinates are GUI pixels from the top-left.
	/// Every command but look and prefs runs frames; a scene change or a quit is reported.
	/// </summary>
	public class Commands
	{
		private int loads;

		public static Commands Begin(string scene, string prefsFile, bool online)
		{
			Host.Reset(prefsFile);
			if (online)
				Host.Reachability = iPhoneNetworkReachability.ReachableViaLocalAreaNetwork;
			Scenes.Register();
			Host.Load(scene);
			Host.Frame();
			return new Commands { loads = Host.Loads };
		}

		public string Run(string line)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return "";
			switch (words[0])
			{
				case "tap":
					// Takes the lowest finger number not held by an earlier down, so a tap leaves
					// held fingers alone. The press lasts one frame, and the release is seen in
					// the frame run after the switch.
					int finger = 0;
					while (Host.IsDown(finger))
						finger++;
					Host.Press(finger, Number(words[1]), Number(words[2]));
					Host.Click(Number(words[1]), Number(words[2]));
					Host.Frame();
					Host.Release(finger);
					break;
				case "down":
					Host.Press(int.Parse(words[1]), Number(words[2]), Number(words[3]));
					break;
				case "move":
					Host.Move(int.Parse(words[1]), Number(words[2]), Number(words[3]));
					break;
				case "up":
					Host.Release(int.Parse(words[1]));
					break;
				case "key":
					Host.Key(words[1]);
					break;
				case "type":
					// The text is taken from the line rather than from words, so it keeps its own
					// spaces; the +5 skips "type" and the one space after it.
					Host.Type(line.Substring(line.IndexOf("type", StringComparison.Ordinal) + 5));
					break;
				case "wait":
					// Counts 60 frames a second: "wait 0.5" gives 30, the loop runs 29 of them and
					// the frame after the switch makes 30. A quit stops the loop early.
					for (int frames = (int)Math.Round(Number(words[1]) * 60); frames > 1 && !Host.QuitRequested; frames--)
						Host.Frame();
					break;
				case "place":
					GameObject.Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
					break;
				case "collide":
					Host.Collide(GameObject.Find(words[1]), GameObject.Find(words[2]));
					break;
				case "rpm":
					foreach (GameObject go in Host.Objects)
						if (go.GetComponent<WheelCollider>() != null)
							go.GetComponent<WheelCollider>().rpm = Number(words[1]);
					break;
				case "look":
					return Look();
				case "prefs":
					return Prefs();
				default:
					return "unknown command: " + words[0];
			}
			Host.Frame();
			return Changes();
		}

		private static float Number(string word)
		{
			// Parsing with the invariant culture means "1.5" reads the same whatever the machine's
			// locale.
			return float.Parse(word, CultureInfo.InvariantCulture);
		}

		private string Changes()
		{
			if (Host.QuitRequested)
				return "quit";
			// Only the count is compared, so loading the same scene again is still reported.
			if (Host.Loads == loads)
				return "";
			loads = Host.Loads;
			return "scene " + Application.loadedLevelName;
		}

		public static string Look()
		{
			StringBuilder text = new StringBuilder("drawn:\n");
			foreach (Drawn drawn in Host.Drawn)
				text.Append("  ").Append(drawn).Append('\n');
			text.Append("objects:");
			foreach (GameObject go in Host.Objects)
				text.Append("\n  ").Append(Host.Describe(go));
			return text.ToString();
		}

		public static string Prefs()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in Host.Prefs)
				lines.Add(pair.Key + " = " + pair.Value);
			lines.Sort(StringComparer.Ordinal);
			return string.Join("\n", lines);
		}
	}
}
