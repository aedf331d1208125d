/*
 * Spawns the level background in Awake. It uses "BackgroundSmall" on small screens and tries the
 * theme folder first, then the Resources root.
 */
using System;
using UnityEngine;

public class LevelLoadBackground : MonoBehaviour
{
	private GameObject backg;
	private string prefabName = "Background";
	private void Awake()
	{
		var themeName = PlayerPrefs.GetString("theme");
		if (App.IsSmallScreen())
		{
			prefabName = "BackgroundSmall";
		}
		UnityEngine.Object resource = Resources.Load(themeName + "/" + prefabName);
		if (resource == null)
		{
			resource = Resources.Load(prefabName);
		}
		backg = (GameObject)Instantiate(resource);
	}
}
