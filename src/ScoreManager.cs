/*
 * Keeps the current level score and animates its on-screen number. AddToScore adds points at once
 * and can spawn a popup prefab matching the exact amount. LateUpdate counts the shown number up
 * toward the real score at a fixed rate. High scores are saved per save id only when the current
 * score beats the stored one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
	public static ScoreManager instance;
	public Text scoreText;
	
	private GRSavableInt score;

	private Object points250;
	private Object points1000;
	private Object points1500;
	private Object points2000;
	private Object points3000;

	private int displayValue;
	private float UPDATE_AMOUNT = 6000.0f;

	void Awake()
	{
		// The first instance becomes the shared one, but each instance still loads its popups and
		// resets its own score.
		if(!instance)
		{
			instance = this;
		}

		if(App.IsSmallScreen())
		{
			points250 = Resources.Load("_small/Points250");
			points1000 = Resources.Load("_small/Points1000");
			points1500 = Resources.Load("_small/Points1500");
			points2000 = Resources.Load("_small/Points2000");
			points3000 = Resources.Load("_small/Points3000");
		}
		else
		{
			points250 = Resources.Load("Points250");
			points1000 = Resources.Load("Points1000");
			points1500 = Resources.Load("Points1500");
			points2000 = Resources.Load("Points2000");
			points3000 = Resources.Load("Points3000");
		}

		score = new GRSavableInt();
		score.Value = 0;
		displayValue = 0;
		instance.scoreText.text = instance.score.Value + "";
	}

	void OnDestroy()
	{
		points250 = null;
		points1000 = null;
		points1500 = null;
		points2000 = null;
		points3000 = null;
	}

	public static void AddToScore(int num, Vector3 pos, bool showPoints)
	{
		instance.score.Value += num;

		if(showPoints)
		{
			// Popups are placed at z = -4 whatever the caller passed, so they draw at a fixed
			// depth.
			pos.z = -4.0f;

			// Only the five exact amounts get a popup; any other value changes the score silently.
			if(num == 250)
			{
				Instantiate(instance.points250, pos, Quaternion.identity);
			}
			else if(num == 1000)
			{
				Instantiate (instance.points1000, pos, Quaternion.identity);
			}
			else if(num == 1500)
			{
				Instantiate (instance.points1500, pos, Quaternion.identity);
			}
			else if(num == 2000)
			{
				Instantiate (instance.points2000, pos, Quaternion.identity);
			}
			else if(num == 3000)
			{
				Instantiate (instance.points3000, pos, Quaternion.identity);
			}
		}
	}

	public void LateUpdate()
	{
		int theScore = instance.score.Value;
		if(displayValue < theScore)
		{
			// Counts up about 6000 points per second. At 60 fps that is 100 per frame, so a
			// 1000-point gain shows over about 10 frames. The tick is capped at the remaining
			// difference, and the shown number only ever rises.
			int newTick = (int)(UPDATE_AMOUNT * Time.deltaTime);
			int diff = theScore - displayValue;
			if (newTick > diff)
				newTick = diff;
			displayValue += newTick;
			instance.scoreText.text = displayValue + "";
		}
	}

	public static bool IsHighscore(string saveId)
	{
		int highScore = GetHighScore(saveId);

		// The score must be strictly higher, so tying the stored best is not a high score.
		if(instance.score.Value > highScore)
			return true;

		return false;
	}

	public static bool SubmitScore(string saveId)
	{
		if(IsHighscore(saveId))
		{
			instance.score.Save(saveId);
			return true;
		}

		return false;
	}

	public static int GetScore()
	{
		return instance.score.Value;
	}

	public static int GetHighScore(string saveId)
	{
		// With no saved record, a fresh GRSavableInt is used, and its default Value counts as the
		// best.
		GRSavableInt savedScore = GRSavableInt.Get(saveId);

		if(savedScore == null)
			savedScore = new GRSavableInt();

		return savedScore.Value;
	}
	
}
