using System;
using System.IO;
using Scoreoid;
using StandIn;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// Loads the scene named as the argument (MainMenu by default), keeps PlayerPrefs in
	/// PlayerPrefs.txt and the player log in Player.log in the working directory, starts the
	/// Scoreoid stand-in with its players in Scoreoid.txt there, sets the device online, and runs
	/// the commands read from standard input.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = args.Length > 0 ? args[0] : "MainMenu";
			if (Array.IndexOf(Scenes.BuildList, scene) < 0)
			{
				System.Console.Error.WriteLine("no scene " + scene + " in the build list: " + string.Join(", ", Scenes.BuildList));
				return 1;
			}
			File.Delete("Player.log");
			Host.LogFile = "Player.log";
			using (new ScoreoidServer("Scoreoid.txt"))
			{
				Commands commands = Commands.Begin(scene, "PlayerPrefs.txt", true);
				System.Console.WriteLine("scene " + Application.loadedLevelName);
				string line;
				while (!Host.QuitRequested && (line = System.Console.ReadLine()) != null)
				{
					string output;
					try
					{
						output = commands.Run(line);
					}
					catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
					{
						output = "cannot do: " + line;
					}
					if (output.Length > 0)
						System.Console.WriteLine(output);
				}
				PlayerPrefs.Save();
			}
			return 0;
		}
	}
}
