using UnityEngine;

/// <summary>
/// An int kept in the save the way SavePlayerData keeps ints: under a hashed PlayerPrefs key, masked.
/// </summary>
public class GRSavableInt
{
	public int Value;

	public void Save(string key)
	{
		SavePlayerData.SetInt(key, Value);
	}

	/// <summary>
	/// The saved value, or null when nothing is saved under that key.
	/// </summary>
	public static GRSavableInt Get(string key)
	{
		if (!PlayerPrefs.HasKey(GRHash.GetHash(key)))
		{
			return null;
		}
		GRSavableInt saved = new GRSavableInt();
		saved.Value = SavePlayerData.GetInt(key);
		return saved;
	}
}
