using System.Collections.Generic;

/// <summary>
/// The order of the levels: a global index (level in theme 0-59, plus 60 per theme and 240 per
/// chapter) names the level's data, which is also the key of its score and shot record.
/// </summary>
public class LevelOrder
{
	private static int currentIndex;

	/// <summary>
	/// The levels whose data ships, with the most shots that still earn 3 and 2 stars.
	/// </summary>
	private static Dictionary<int, int[]> starShots = new Dictionary<int, int[]>()
	{
		{0, new int[] {1, 2}},
		{1, new int[] {2, 3}},
		{2, new int[] {2, 3}},
		{60, new int[] {2, 3}},
		{120, new int[] {1, 2}},
		{180, new int[] {2, 3}},
		{240, new int[] {1, 2}},
		{480, new int[] {2, 3}},
	};

	public static string SetCurrentIndex(int index)
	{
		currentIndex = index;
		return "level" + index;
	}

	public static int GetCurrentIndex()
	{
		return currentIndex;
	}

	public static int GetLevel3Star(int index)
	{
		return starShots.ContainsKey(index) ? starShots[index][0] : 0;
	}

	public static int GetLevel2Star(int index)
	{
		return starShots.ContainsKey(index) ? starShots[index][1] : 0;
	}
}
