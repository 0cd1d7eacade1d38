using System;
using System.Globalization;
using StandIn;
using Start;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the start's scenes and commands.</summary>
public abstract class Play
{
	protected Commands game;

	protected void Begin(string scene, bool online = false, string prefsFile = null)
	{
		UnityEngine.Random.seed = 1;
		game = Commands.Begin(scene, prefsFile, online);
	}

	protected string Run(string line)
	{
		return game.Run(line);
	}

	protected static bool Shows(string what)
	{
		return Host.Drawn.Exists(d => d.what == what);
	}

	/// <summary>Taps the middle of the last thing drawn as what.</summary>
	protected string Tap(string what)
	{
		int i = Host.Drawn.FindLastIndex(d => d.what == what);
		Assert.True(i >= 0, what + " is not drawn");
		Rect r = Host.Drawn[i].rect;
		return Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", r.x + r.width / 2, r.y + r.height / 2));
	}

	protected static string Log
	{
		get { return string.Join("\n", Host.Log); }
	}

	protected static T[] All<T>() where T : Component
	{
		System.Collections.Generic.List<T> found = new System.Collections.Generic.List<T>();
		foreach (GameObject go in Host.Objects)
			if (go.GetComponent<T>() != null)
				found.Add(go.GetComponent<T>());
		return found.ToArray();
	}

	/// <summary>Turns the player's view onto the point with drags on the left half, 0.1 degree a pixel.</summary>
	protected void AimAt(Vector3 target)
	{
		Transform view = GameObject.Find("Player").transform;
		Vector3 d = target - view.position;
		Vector3 now = view.rotation.eulerAngles;
		double yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI - now.y;
		double pitch = Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI - (now.x > 180 ? now.x - 360 : now.x);
		double dx = (yaw - 360 * Math.Round(yaw / 360)) * 10, dy = pitch * 10;
		while (Math.Abs(dx) > 0.001 || Math.Abs(dy) > 0.001)
		{
			double sx = Math.Max(-250, Math.Min(250, dx)), sy = Math.Max(-250, Math.Min(250, dy));
			Run("down 7 320 430");
			Run(string.Format(CultureInfo.InvariantCulture, "move 7 {0} {1}", 320 + sx, 430 + sy));
			Run("up 7");
			dx -= sx;
			dy -= sy;
		}
	}

	protected void Fire()
	{
		if (!Shows("FireOff"))
			Tap("ZoomOff");
		Tap("FireOff");
	}

	protected static CrowScript SittingCrow()
	{
		return Array.Find(All<CrowScript>(), c => !c.IsFly && !c.IsBulletHit);
	}

	/// <summary>Waits for a crow to sit, aims at its body or head and fires.</summary>
	protected CrowScript ShootCrow(bool head = false)
	{
		for (int i = 0; i < 100 && SittingCrow() == null; i++)
			Run("wait 0.5");
		CrowScript crow = SittingCrow();
		AimAt(head ? crow.transform.FindChild("Head").position : crow.transform.position);
		Fire();
		return crow;
	}

	/// <summary>A crow level with the name dialog skipped.</summary>
	protected void BeginCrowLevel(string level)
	{
		AppLevelData.SelectedBirdTag = "Crow";
		Begin(level);
		Tap("SkipOff");
	}
}
