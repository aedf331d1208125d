using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the zombies alive in the level; the last one removed ends the level.
/// </summary>
public class ZombieManager
{
	private static List<GameObject> zombies = new List<GameObject>();

	public static void AddZombie(GameObject zombie)
	{
		Purge();
		zombies.Add(zombie);
	}

	public static void RemoveZombie(GameObject zombie)
	{
		zombies.Remove(zombie);
		if (GetZombieCount() == 0 && Level.instance)
		{
			Level.instance.LevelComplete();
		}
	}

	public static int GetZombieCount()
	{
		Purge();
		return zombies.Count;
	}

	public static void StopZombieSounds()
	{
		Purge();
		foreach (GameObject zombie in zombies)
		{
			SoundManager.StopSoundFX(zombie);
		}
	}

	/// <summary>
	/// Zombies of a level that was left are destroyed objects, and no longer count.
	/// </summary>
	private static void Purge()
	{
		zombies.RemoveAll(z => z == null);
	}
}
