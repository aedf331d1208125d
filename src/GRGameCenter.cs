/*
 * Any instance destroys itself at once. The static queries report no availability, no
 * authentication and an empty player id, and the score and leaderboard calls do nothing.
 */
using UnityEngine;

public class GRGameCenter : MonoBehaviour
{
	static GRGameCenter grGameCenter = null;
	
	public static bool isFirstStart;

	void Awake()
	{
		DestroyImmediate(gameObject);
	}
	
	public static bool IsGameCenterAvailable()
	{
		return false;
	}
	
	public static void AuthenticateLocalPlayer()
	{
		isFirstStart = false;
	}
	
	public static bool IsPlayerAuthenticated()
	{
		return false;
	}
	
	public static string PlayerIdentifier()
	{
		return string.Empty;
	}
	
	public static void ReportScore(int score, string categoryId)
	{
	}
	
	public static void ShowLeaderboard()
	{
	}
}
