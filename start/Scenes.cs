/*
 * Builds each scene in code. Register pairs every name of the build list with a builder method,
 * and Host.Scenes keeps them in build order, where Application.LoadLevel looks a scene up by name
 * or by position. Each builder creates GameObjects, adds the components the game's scripts look
 * for and fills in their fields. HuntingLevel reads AppLevelData.SelectedBirdTag and BirdsCount
 * when it runs, so both must be set before levels "1" to "9" load.
 */
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The build list and, for each scene, what Unity would load from the scene file: its objects,
	/// their components and the inspector fields that the scripts expect.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Positions are the build indices: MainMenu is 0, "1" to "9" are 1 to 9, Hunting-Selection
		/// is 10, Levels 11 and Parking 12.
		/// </summary>
		public static readonly string[] BuildList = { "MainMenu", "1", "2", "3", "4", "5", "6", "7", "8", "9", "Hunting-Selection", "Levels", "Parking" };

		public static void Register()
		{
			// The list is cleared first, so each Begin that calls Register keeps 13 entries rather
			// than adding 13 more and widening LoadLevel's index range.
			Host.Scenes.Clear();
			foreach (string scene in BuildList)
			{
				Action build = HuntingLevel;
				if (scene == "MainMenu")
					build = MainMenu;
				else if (scene == "Hunting-Selection")
					build = HuntingSelection;
				else if (scene == "Levels")
					build = Levels;
				else if (scene == "Parking")
					build = Parking;
				Host.Scenes.Add(new KeyValuePair<string, Action>(scene, build));
			}
		}

		private static Texture2D Texture(string name)
		{
			return (Texture2D)Resources.Load(name);
		}

		private static void MainMenu()
		{
			GameObject menu = new GameObject("MainMenu");
			menu.AddComponent<AudioSource>();
			// The global:: prefix is needed because, inside this class, MainMenu names the method
			// above and not the game's MainMenu script.
			global::MainMenu script = menu.AddComponent<global::MainMenu>();
			script.BackgroundTexture = new GameObject("Background").AddComponent<GUITexture>();
		}

		private static void HuntingSelection()
		{
			GameObject crow = new GameObject("Crow");
			crow.tag = "Crow";
			crow.AddComponent<Animation>();
			GameObject sparrow = new GameObject("Sparrow");
			sparrow.tag = "Sparrow";
			sparrow.AddComponent<Animation>();
			GameObject selection = new GameObject("AnimalSelection");
			selection.AddComponent<AudioSource>();
			AnimalSelection script = selection.AddComponent<AnimalSelection>();
			// The tags "Crow" and "Sparrow" are the values HuntingLevel compares with
			// AppLevelData.SelectedBirdTag.
			script.Birds = new[] { crow, sparrow };
			script.BackStyle.normal.background = Texture("BackOff");
			script.PreviousStyle.normal.background = Texture("PreviousOff");
			script.NextStyle.normal.background = Texture("NextOff");
			script.SelectStyle.normal.background = Texture("SelectOff");
		}

		private static void Levels()
		{
			GameObject levels = new GameObject("Levels");
			levels.AddComponent<AudioSource>();
			LevelsScript script = levels.AddComponent<LevelsScript>();
			script.MissionATexture = Texture("MissionA");
			script.MissionBTexture = Texture("MissionB");
			GUIStyle[] levelStyles = { script.mLevelStyle1, script.mLevelStyle2, script.mLevelStyle3, script.mLevelStyle4, script.mLevelStyle5, script.mLevelStyle6, script.mLevelStyle7, script.mLevelStyle8, script.mLevelStyle9 };
			for (int i = 0; i < levelStyles.Length; i++)
				levelStyles[i].normal.background = Texture("Level" + (i + 1));
			script.NextStyle.normal.background = Texture("NextOff");
			script.PreviousStyle.normal.background = Texture("PreviousOff");
			script.mBackStyle.normal.background = Texture("BackOff");
		}

		private static GameObject Child(string name, Transform parent, Vector3 localPosition)
		{
			GameObject child = new GameObject(name);
			// The parent is set before localPosition, so the offset is measured from the parent: a
			// Head at (0, 0.6, 0) sits 0.6 above its bird.
			child.transform.parent = parent;
			child.transform.localPosition = localPosition;
			return child;
		}

		private static Vector3 Around(float degrees, float distance, float height)
		{
			// The angle turns from +z toward +x. With distance 10, 0 degrees gives (0, height, 10)
			// and 90 degrees gives (10, height, 0).
			double radians = degrees * Math.PI / 180.0;
			return new Vector3((float)Math.Sin(radians) * distance, height, (float)Math.Cos(radians) * distance);
		}

		/// <summary>
		/// Levels "1" to "9": the player facing the perches "1".."20", the spawn points
		/// "start_1".."start_15" further off, the duck on the water, and the selected bird's birds.
		/// </summary>
		private static void HuntingLevel()
		{
			GameObject player = new GameObject("Player");
			player.transform.position = new Vector3(0, 1.6f, 0);
			// The camera is a child at no offset, so GunHanddle's GetComponentInChildren finds it
			// and its rays start at the player's height of 1.6.
			Child("Camera", player.transform, Vector3.zero).AddComponent<Camera>();
			player.AddComponent<GunHanddle>();
			player.AddComponent<FPSInputController>();

			for (int i = 1; i <= 20; i++)
				new GameObject("" + i).transform.position = Around(-40 + (i - 1) * 80f / 19, 20 + i % 4 * 5, 2 + i % 5 * 1.5f);
			for (int i = 1; i <= 15; i++)
				new GameObject("start_" + i).transform.position = Around(-60 + (i - 1) * 120f / 14, 70, 15 + i % 3 * 5);

			GameObject wayPoints = new GameObject("WayPoints");
			for (int i = 0; i < 6; i++)
				Child("WayPoint" + (i + 1), wayPoints.transform, Around(i * 60, 10, 0) + new Vector3(0, 0, 40));
			GameObject duck = new GameObject("Duck");
			duck.transform.position = new Vector3(0, 0, 65);
			duck.AddComponent<Animation>();
			duck.AddComponent<DuckScript>().WayPointGroup = wayPoints.transform;

			AudioClip wellDone = (AudioClip)Resources.Load("WellDone");
			if (AppLevelData.SelectedBirdTag == "Sparrow")
			{
				for (int i = 0; i < AppLevelData.BirdsCount; i++)
				{
					GameObject sparrow = Bird("Sparrow", new GameObject("Sparrow"));
					// The spawn points are created above, so Find sees them. The sixteenth sparrow
					// goes back to start_1, and a BirdsCount of zero or less makes no sparrows.
					sparrow.transform.position = GameObject.Find("start_" + (i % 15 + 1)).transform.position;
					sparrow.AddComponent<MeshCollider>();
					sparrow.AddComponent<SparrowScript>().WellDone_Clip = wellDone;
				}
			}
			else
			{
				GameObject crow = Bird("Crow", Host.NewAsset("Crow"));
				// Bird has already added the Rigidbody, so it must run before this GetComponent.
				// This branch makes one crow, whatever BirdsCount is.
				crow.GetComponent<Rigidbody>().isKinematic = true;
				crow.AddComponent<SphereCollider>().radius = 0.4f;
				crow.AddComponent<CrowScript>().WellDone_Clip = wellDone;
				new GameObject("CrowController").AddComponent<CrowController>().ObjectBird = crow;
			}
		}

		/// <summary>
		/// GunHanddle.Shoot recognizes a head hit by the child's name "Head" and takes its parent
		/// as the bird, so this name and this parenting must stay.
		/// </summary>
		private static GameObject Bird(string tag, GameObject bird)
		{
			bird.tag = tag;
			bird.AddComponent<Animation>();
			bird.AddComponent<Rigidbody>();
			bird.AddComponent<AudioSource>();
			Child("Head", bird.transform, new Vector3(0, 0.6f, 0)).AddComponent<SphereCollider>().radius = 0.2f;
			return bird;
		}

		/// <summary>
		/// The car with its front wheels, the camera, the park area ahead, the terrain and an
		/// obstacle.
		/// </summary>
		private static void Parking()
		{
			GameObject car = new GameObject("Car");
			car.transform.position = new Vector3(0, 0.5f, 0);
			car.AddComponent<Rigidbody>();
			AudioSource audio = car.AddComponent<AudioSource>();
			PlayerCar_Script script = car.AddComponent<PlayerCar_Script>();
			car.AddComponent<tuchsteering>();
			script.aud = audio;
			script.FrontLeftWheel = Child("FrontLeftWheel", car.transform, new Vector3(-0.8f, -0.2f, 1.3f)).AddComponent<WheelCollider>();
			script.FrontRightWheel = Child("FrontRightWheel", car.transform, new Vector3(0.8f, -0.2f, 1.3f)).AddComponent<WheelCollider>();
			script.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };

			GameObject camera = new GameObject("Camera");
			camera.transform.position = new Vector3(0, 3, -6);
			camera.AddComponent<Camera>();
			// The component starts switched off, and the camera begins at (0, 3, -6), which is 6
			// back from the car on z.
			camera.AddComponent<SmoothFollow>().enabled = false;

			new GameObject("parkarea").transform.position = new Vector3(0, 0, 25);
			new GameObject("Terrain").AddComponent<MeshCollider>();
			GameObject obstacle = new GameObject("Obstacle");
			// The obstacle at z 12 lies between the car at z 0 and the park area at z 25, offset 4
			// on x.
			obstacle.transform.position = new Vector3(4, 0.5f, 12);
			obstacle.AddComponent<SphereCollider>();
		}
	}
}
