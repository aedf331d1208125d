using UnityEngine;

// Global (static) class for handling small functionality that should be available in all scenes.
public class App : MonoBehaviour
{
	/// <summary>
	/// Always false in this build, so callers take the large-screen path.
	/// </summary>
	public static bool IsSmallScreen()
	{
		return false;
	}
}
