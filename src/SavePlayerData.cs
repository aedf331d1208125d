/*
 * Persists integers under hashed keys, with each value XORed with a fixed constant, and strings
 * under their plain keys unchanged.
 */
using UnityEngine;

public class SavePlayerData : MonoBehaviour
{
	private static int _zk = 9944321;

	// SAVING STUFFS
	public static void SetInt(string id, int val)
	{
		PlayerPrefs.SetInt(GRHash.GetHash(id), val ^ _zk);
	}
	public static int GetInt(string id)
	{
		string hash = GRHash.GetHash(id);
		
		if (PlayerPrefs.HasKey(hash))
		{
			// XOR with the same constant reverses the stored value. A missing key returns plain 0
			// rather than 0 XOR the constant.
			return PlayerPrefs.GetInt(hash) ^ _zk;
		}
		
		return 0;
	}

	public static void SetString(string id, string val)
	{
		PlayerPrefs.SetString(id, val);
	}
	public static string GetString(string id)
	{
		return PlayerPrefs.GetString(id);
	}

}
