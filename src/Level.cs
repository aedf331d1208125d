/*
 * Runs one level scene from start to exit. Awake hides the overlay panels, reads the chapter,
 * level name and theme from PlayerPrefs and builds the level from a JSON text resource. Start
 * shows the intro, counts retries toward interstitial ads and then enables shooting. A round ends
 * through LevelComplete, which wins once no zombies remain, or through ListenForBullets, which
 * loses after the projectiles die out; these lead to DoWin and WinMenu or to LoseMenu.
 * Scene-loading methods share the loadNextStarted flag, and pausing is done by setting
 * Time.timeScale through DoPause.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake to run. The static alertButtonClicked reaches the level only through
	/// this reference.
	/// </summary>
	public static Level instance;
	/// <summary>
	/// Read from the "ltli" pref in Start. The on-screen label is levelIndex % 60 + 1, so index 61
	/// shows "Level 2".
	/// </summary>
	private int levelIndex;
	public string levelName =  string.Empty;
	public GameObject startPanel;
	public GameObject pausePanel;
	public GameObject winPanel;
	public GameObject losePanel;
	public GameObject themePanel;
	public GameObject commonFrontPanel;
	public GameObject storePanel;
	public GameObject amazonXStorePanel;
	public GameObject ratePanelAsk;
	public GameObject ratePanelPositive;
	public GameObject ratePanelNegative;
	public GameObject morePlaysPopup;
	public GameObject playsSection;
	public GameObject loadingImage;
	public Text winMessage;
	public Text scoreText;
	public Text highscoreText;
	public Text startHighscore;
	public Text levelText;
	public GameObject introSoundPrefab;
	public GameObject scoreSoundPrefab;
	public GameObject buttonPressSound;
	public GameObject soundWin;
	public GameObject soundLose;
	/// <summary>
	/// Static because the static LoadLevelFromJSON also reads and writes it.
	/// </summary>
	private static string themeName =  string.Empty;
	private bool levelCompleted;
	public static bool isSmallScreen;
	public AirStrikeText[] airStrikeText;
	public Toggle soundSetting;
	private bool usedAirstrike;
	/// <summary>
	/// Static together with lastLevelIndex, so both survive scene reloads and Start can tell a
	/// retry of the same index from a new level.
	/// </summary>
	private static int retryCount;
	/// <summary>
	/// Static across scene loads. Start adds to it, and at 12 or more it tries to show an
	/// interstitial.
	/// </summary>
	public static int adCounter;
	/// <summary>
	/// Decides what a "Yes" in the native alert does: use an air strike when true, or go to the
	/// store through the main menu when false.
	/// </summary>
	private static bool askToUseAirstrike;
	/// <summary>
	/// Static, so Shader.WarmupAllShaders runs only on the first level load of the app run.
	/// </summary>
	private static bool warmUpShaders;
	private static string chapterNumber =  string.Empty;
	/// <summary>
	/// Lets SubmitLevelData send just the first result of each level load; later win, lose or quit
	/// reports are dropped.
	/// </summary>
	private bool canSubmitData = true;
	/// <summary>
	/// Time.time at Start. Every report sends Time.time - gameTimer as the play time.
	/// </summary>
	private float gameTimer;
	/// <summary>
	/// Stays false until Start has finished its intro sequence, so Escape cannot pause during the
	/// intro.
	/// </summary>
	private bool canPressEscape;
	private bool loadNextStarted;
	private bool rateEnjoying;
	/// <summary>
	/// Starts at -1, so the first level played is never counted as a retry.
	/// </summary>
	private static int lastLevelIndex = -1;
	private void Awake()
	{
		// Only the first Level keeps the static reference; a later Level component does not
		// replace it.
		if (!instance)
		{
			instance = this;
		}
		if (!warmUpShaders)
		{
			warmUpShaders = true;
			Shader.WarmupAllShaders();
		}
		usedAirstrike = false;
		canPressEscape = false;
		pausePanel.SetActive(false);
		winPanel.SetActive(false);
		losePanel.SetActive(false);
		themePanel.SetActive(false);
		commonFrontPanel.SetActive(false);
		storePanel.SetActive(false);
		amazonXStorePanel.SetActive(false);
		ratePanelAsk.SetActive(false);
		ratePanelPositive.SetActive(false);
		ratePanelNegative.SetActive(false);
		morePlaysPopup.SetActive(false);
		loadingImage.SetActive(false);
		levelCompleted = false;
		// These prefs must be set before the scene loads. levelName must name a TextAsset under
		// Resources.
		chapterNumber = PlayerPrefs.GetString("chapter");
		levelName = PlayerPrefs.GetString("ltl");
		themeName = PlayerPrefs.GetString("theme");
		var textAsset = (TextAsset)Resources.Load(levelName, typeof(TextAsset));
		// Passing true makes every spawned LevelSaveable run its Startup hook.
		LoadLevelFromJSON(textAsset.text, true);
		// Ratios are compared after SimplifyRatio. For example, 1920x1280 gives 1.5, which becomes
		// 15 and sets size 10, while 1024x768 gives 1.333, which becomes 13, matches 4/3 and sets
		// size 11.25. Any other ratio keeps the camera's scene size.
		var simpleRatio = SimplifyRatio((float)Screen.width / Screen.height);
		if (Mathf.Approximately(simpleRatio, SimplifyRatio(1.5f)))
		{
			Camera.main.orthographicSize = 10f;
		}
		else if (Mathf.Approximately(simpleRatio, SimplifyRatio(4f / 3f)))
		{
			Camera.main.orthographicSize = 11.25f;
		}
	}
	/// <summary>
	/// Returns IEnumerator, so Unity runs Start as a coroutine and its waits delay the intro steps.
	/// </summary>
	public IEnumerator Start()
	{
		canPressEscape = false;
		gameTimer = Time.time;
		canSubmitData = true;
		// The toggle is inverted: it is on when music is off.
		soundSetting.isOn = !SoundManager.GetMusic();
		// Unsubscribed again in OnDisable.
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
		// A previous scene may have left timeScale at 0 after a win, lose or pause screen, so it
		// is reset here.
		Time.timeScale = 1f;
		levelIndex = PlayerPrefs.GetInt("ltli");
		string highscoreLabel = "high score " + ScoreManager.GetHighScore("score" + levelName);
		highscoreText.text = highscoreLabel;
		startHighscore.text = highscoreLabel;
		levelText.text = "Level " + (levelIndex % 60 + 1);
		// Loading the same index as the previous load counts as a retry; any other index resets
		// the count.
		if (lastLevelIndex == levelIndex)
		{
			retryCount++;
		}
		else
		{
			retryCount = 0;
		}
		lastLevelIndex = levelIndex;
		// A fresh level adds 2 to the ad counter and a retry adds 1, so six fresh levels reach 12.
		// The counter resets only when an ad is shown. If no ad is ready, one is cached and the
		// counter stays at 12 or more, so the next load tries again.
		if (retryCount == 0)
		{
			adCounter += 2;
		}
		else
		{
			adCounter++;
		}
		if (adCounter >= 12)
		{
			if (AdServiceController.HasInterstitial("BetweenGame"))
			{
				AdServiceController.ShowInterstitialAd("BetweenGame");
				adCounter = 0;
			}
			else
			{
				AdServiceController.CacheInterstitialAd("BetweenGame");
			}
		}
		startPanel.SetActive(true);
		// The start panel shows for 1.5 s in all, with the intro sound at 0.5 s. Escape is enabled
		// 0.5 s after shooting is enabled.
		yield return new WaitForSeconds(0.5f);
		Instantiate(introSoundPrefab, transform.position, Quaternion.identity);
		yield return new WaitForSeconds(1f);
		startPanel.SetActive(false);
		AdServiceController.HideBannerAd();
		ProjectileManager.canShootBullet = true;
		SaveData.StartLevel();
		yield return new WaitForSeconds(0.5f);
		canPressEscape = true;
	}
	/// <summary>
	/// Floors ratio×10 so that close ratios compare equal; for example, 1.77 becomes 17.
	/// </summary>
	private float SimplifyRatio(float ratio)
	{
		return Mathf.Floor(ratio * 10f);
	}
	/// <summary>
	/// Expects a JSON array of objects, each with a "prefabname" key; entries with a missing or
	/// empty name are skipped. A "LevelSettings" entry configures the LevelSettings already in the
	/// scene instead of spawning anything. Other prefabs are looked up in this order:
	/// theme/_small/name (small screen only), theme/name, _small/name (small screen only), then the
	/// bare name.
	/// </summary>
	public static void LoadLevelFromJSON(string json, bool startup)
	{
		themeName = PlayerPrefs.GetString("theme");
		var items = (ArrayList)MiniJSON2.jsonDecode(json);
		foreach (Hashtable data in items)
		{
			string prefabName = (string)data["prefabname"];
			if (prefabName != null && prefabName != string.Empty)
			{
				if (prefabName == "LevelSettings")
				{
					var levelSettings = FindObjectOfType(typeof(LevelSettings)) as LevelSettings;
					levelSettings.SetData(data);
				}
				else
				{
					UnityEngine.Object resource = null;
					if (isSmallScreen)
					{
						resource = Resources.Load(themeName + "/_small/" + prefabName);
					}
					if (resource == null)
					{
						resource = Resources.Load(themeName + "/" + prefabName);
					}
					if (resource == null && isSmallScreen)
					{
						resource = Resources.Load("_small/" + prefabName);
					}
					if (resource == null)
					{
						resource = Resources.Load(prefabName);
					}
					var gameObject = (GameObject)Instantiate(resource);
					// Naming the instance after the prefab drops the "(Clone)" suffix, so
					// LevelSaveable.GetSaveData writes back a name this loader can find again.
					gameObject.name = prefabName;
					var saveable = gameObject.GetComponent<LevelSaveable>();
					if (saveable)
					{
						saveable.SetData(data);
						if (startup)
						{
							saveable.Startup();
						}
					}
				}
			}
		}
	}
	public void ReloadLevel()
	{
		if (OutOfEnergy())
		{
			return;
		}
		if (!loadNextStarted)
		{
			loadNextStarted = true;
			StartCoroutine(DoReloadLevel());
		}
	}
	private IEnumerator DoReloadLevel()
	{
		// Reports the result before leaving, then waits one frame so the loading image can be
		// drawn before the scene load starts.
		RestartOrQuit();
		loadingImage.SetActive(true);
		AdServiceController.HideBannerAd();
		yield return 0;
		LoadLevelScene();
	}
	public void MainMenu()
	{
		if (!loadNextStarted)
		{
			RestartOrQuit();
			loadNextStarted = true;
			// Stores fromGame as 2 after the last index of a block of 60 (index % 60 == 59) and as
			// 1 otherwise; MainMenuToStore stores 3. Scene 0 is loaded after the stored value is
			// written.
			if (levelIndex % 60 == 59)
			{
				PlayerPrefs.SetInt("fromGame", 2);
			}
			else
			{
				PlayerPrefs.SetInt("fromGame", 1);
			}
			StartCoroutine(DoMainMenu());
		}
	}
	public void MainMenuToStore()
	{
		loadNextStarted = true;
		PlayerPrefs.SetInt("fromGame", 3);
		StartCoroutine(DoMainMenu());
	}
	private IEnumerator DoMainMenu()
	{
		loadingImage.SetActive(true);
		yield return 2;
		// Index 0 is the first scene in the build list.
		Application.LoadLevel(0);
	}
	public void ResumeGameFromPause()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		DoPause(false);
		AdServiceController.HideBannerAd();
		pausePanel.SetActive(false);
		commonFrontPanel.SetActive(false);
	}
	public void PauseMenu()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		DoPause(true);
		AdServiceController.ShowBannerAd();
		pausePanel.SetActive(true);
		commonFrontPanel.SetActive(true);
	}
	/// <summary>
	/// The stars sent are the ones DoWin has just saved for this level. Setting timeScale to 0
	/// freezes play behind the win panel.
	/// </summary>
	public void WinMenu(bool isHighScore)
	{
		SoundManager.PlaySoundFX(soundWin);
		SubmitLevelData(levelIndex, "win", ScoreManager.GetScore(), SavePlayerData.GetInt("lvstars" + levelIndex), usedAirstrike, Time.time - gameTimer);
		Time.timeScale = 0f;
		AdServiceController.ShowBannerAd();
		if (isHighScore)
		{
			winMessage.text = "New High Score!";
		}
		else
		{
			winMessage.text = "Level Cleared!";
		}
		scoreText.text = ScoreManager.GetScore() + string.Empty;
		winPanel.SetActive(true);
		commonFrontPanel.SetActive(true);
	}
	public void RestartOrQuit()
	{
		// Reports "lose" when no projectiles remain and "quit" otherwise. Because of
		// canSubmitData, this report is dropped if a win or lose was already sent.
		SubmitLevelData(levelIndex, (ProjectileManager.projectileCount == 0) ? "lose" : "quit", ScoreManager.GetScore(), 0, false, Time.time - gameTimer);
	}
	public void LoseMenu()
	{
		SoundManager.PlaySoundFX(soundLose);
		SubmitLevelData(levelIndex, "lose", ScoreManager.GetScore(), 0, false, Time.time - gameTimer);
		Time.timeScale = 0f;
		AdServiceController.ShowBannerAd();
		losePanel.SetActive(true);
		commonFrontPanel.SetActive(true);
	}
	public void LoadNextLevel()
	{
		if (OutOfEnergy())
		{
			return;
		}
		// After the last index of a block of 60, the game goes to the main menu instead of loading
		// another level.
		if (levelIndex % 60 == 59)
		{
			MainMenu();
		}
		else if (!loadNextStarted)
		{
			loadNextStarted = true;
			StartCoroutine(DoLoadNextLevel());
		}
	}
	public IEnumerator DoLoadNextLevel()
	{
		loadingImage.SetActive(true);
		AdServiceController.HideBannerAd();
		yield return 0;
		// Advances the LevelOrder index and writes the next level's name and index to "ltl" and
		// "ltli", which Awake and Start of the reloaded scene read.
		int currentIndex = GetCurrentIndex();
		currentIndex++;
		string nextName = SetCurrentIndex(currentIndex);
		PlayerPrefs.SetString("ltl", nextName);
		PlayerPrefs.SetInt("ltli", currentIndex);
		yield return 0;
		retryCount = 0;
		LoadLevelScene();
	}
	public void LevelComplete()
	{
		// The levelCompleted flag ensures DoWin starts at most once, and only when the zombie
		// count is zero.
		if (!levelCompleted && ZombieManager.GetZombieCount() == 0)
		{
			levelCompleted = true;
			StartCoroutine(DoWin());
		}
	}
	public void ListenForBullets()
	{
		StartCoroutine(DoListenForBullets());
	}
	/// <summary>
	/// Waits one frame, polls each frame until no projectile is live, then allows a 5 s grace
	/// period. The level is lost only if it has not been completed by then.
	/// </summary>
	public IEnumerator DoListenForBullets()
	{
		yield return 0;
		while (ProjectileManager.LiveProjectiles())
		{
			yield return 0;
		}
		yield return new WaitForSeconds(5f);
		if (!levelCompleted)
		{
			LoseMenu();
		}
	}
	private IEnumerator DoWin()
	{
		yield return new WaitForSeconds(1f);
		ProjectileManager.ShotsDone();
		yield return new WaitForSeconds(1f);
		// Each unused projectile earns a bonus, with 0.6 s between them. Odd indices pop 0.5
		// higher, so neighbouring score popups are staggered.
		for (int i = 0; i < ProjectileManager.projectileCount; i++)
		{
			Vector3 hudProjectilePosition = ProjectileManager.GetHUDProjectilePosition(i);
			float offsetY = 1.15f;
			float staggerY = i % 2 != 0 ? 0.5f : 0f;
			hudProjectilePosition.y += offsetY + staggerY;
			Instantiate(scoreSoundPrefab, transform.position, Quaternion.identity);
			ScoreManager.AddToScore(Prefs.SCORE_EXTRA_BULLET, hudProjectilePosition, true);
			yield return new WaitForSeconds(0.6f);
		}
		// theme_2 to theme_4 select their own key prefixes, and any other theme uses the theme 1
		// keys. Every key is suffixed with the chapter.
		string unlockPref;
		string totalScoreID;
		string totalStarsID;
		if (themeName == "theme_2")
		{
			unlockPref = "thm2unlock" + chapterNumber;
			totalScoreID = "t2total" + chapterNumber;
			totalStarsID = "t2stars" + chapterNumber;
		}
		else if (themeName == "theme_3")
		{
			unlockPref = "thm3unlock" + chapterNumber;
			totalScoreID = "t3total" + chapterNumber;
			totalStarsID = "t3stars" + chapterNumber;
		}
		else if (themeName == "theme_4")
		{
			unlockPref = "thm4unlock" + chapterNumber;
			totalScoreID = "t4total" + chapterNumber;
			totalStarsID = "t4stars" + chapterNumber;
		}
		else
		{
			unlockPref = "thm1unlock" + chapterNumber;
			totalScoreID = "t1total" + chapterNumber;
			totalStarsID = "t1stars" + chapterNumber;
		}
		int levelsUnlocked = SavePlayerData.GetInt(unlockPref);
		// The unlock value only rises. For example, levelIndex 4 with 3 stored saves 5, while
		// index 59 gives 0 and never raises it.
		int nextLevel = (levelIndex + 1) % 60;
		if (nextLevel > levelsUnlocked)
		{
			SavePlayerData.SetInt(unlockPref, nextLevel);
		}
		int oldScore = ScoreManager.GetHighScore("score" + levelName);
		bool isHighScore = ScoreManager.SubmitScore("score" + levelName);
		int shotCount = ProjectileManager.GetShotCount();
		int totalScore = SavePlayerData.GetInt(totalScoreID);
		// After an air strike, the starting projectile count is used as the shot count, so the win
		// is scored as if every shot was used.
		if (usedAirstrike)
		{
			shotCount = ProjectileManager.StartProjectileCount();
		}
		string shotCountId = "shots" + levelName;
		int oldShotCount = SavePlayerData.GetInt(shotCountId);
		int oldStars = SavePlayerData.GetInt("lvstars" + levelIndex);
		// A lower shot count, or a first clear (stored 0), counts as a record even when the score
		// is not beaten.
		if (shotCount < oldShotCount || oldShotCount == 0)
		{
			isHighScore = true;
		}
		if (isHighScore)
		{
			SavePlayerData.SetInt(shotCountId, shotCount);
			int level3Star = GetLevel3Star(levelIndex);
			int level2Star = GetLevel2Star(levelIndex);
			// For example, with a 3-star limit of 2 and a 2-star limit of 4: 2 shots give 3 stars,
			// 3 or 4 shots give 2 stars, and 5 shots give 1 star.
			if (shotCount <= level3Star)
			{
				SavePlayerData.SetInt("lvstars" + levelIndex, 3);
			}
			else if (shotCount <= level2Star)
			{
				SavePlayerData.SetInt("lvstars" + levelIndex, 2);
			}
			else
			{
				SavePlayerData.SetInt("lvstars" + levelIndex, 1);
			}
			int newScore = ScoreManager.GetHighScore("score" + levelName);
			// Swaps this level's old high score for the new one in the theme total. For example, a
			// total of 500 with an old score of 120 and a new one of 150 becomes 530.
			totalScore -= oldScore;
			totalScore += newScore;
			SavePlayerData.SetInt(totalScoreID, totalScore);
			int thisThemeTotalStars = SavePlayerData.GetInt(totalStarsID);
			// This sum of all four themes' stars is taken before the update. It is compared with
			// the sum after the update, and the panel shows only for the first threshold crossed
			// by this win.
			int oldAllThemeTotalStars = SavePlayerData.GetInt("t1stars" + chapterNumber) + SavePlayerData.GetInt("t2stars" + chapterNumber) + SavePlayerData.GetInt("t3stars" + chapterNumber) + SavePlayerData.GetInt("t4stars" + chapterNumber);
			thisThemeTotalStars -= oldStars;
			thisThemeTotalStars += SavePlayerData.GetInt("lvstars" + levelIndex);
			SavePlayerData.SetInt(totalStarsID, thisThemeTotalStars);
			// Thresholds come from PlayerPrefs, while the star totals come from SavePlayerData.
			int theme2Needed = PlayerPrefs.GetInt("t2needed" + chapterNumber);
			int theme3Needed = PlayerPrefs.GetInt("t3needed" + chapterNumber);
			int theme4Needed = PlayerPrefs.GetInt("t4needed" + chapterNumber);
			int allThemeStars = SavePlayerData.GetInt("t1stars" + chapterNumber) + SavePlayerData.GetInt("t2stars" + chapterNumber) + SavePlayerData.GetInt("t3stars" + chapterNumber) + SavePlayerData.GetInt("t4stars" + chapterNumber);
			if (oldAllThemeTotalStars < theme2Needed && allThemeStars >= theme2Needed)
			{
				ShowThemeUnlock();
			}
			else if (oldAllThemeTotalStars < theme3Needed && allThemeStars >= theme3Needed)
			{
				ShowThemeUnlock();
			}
			else if (oldAllThemeTotalStars < theme4Needed && allThemeStars >= theme4Needed)
			{
				ShowThemeUnlock();
			}
		}
		yield return new WaitForSeconds(1f);
		// Each win raises the counter until it reaches 5. Then the stored review marker is set, so
		// no further prompts come while it matches, the counter is reset and the prompt is shown.
		if (!"2.0.1".Equals(PlayerPrefs.GetString("reviewversion", string.Empty)))
		{
			int reviewWinCount = PlayerPrefs.GetInt("reviewcounter", 0);
			reviewWinCount++;
			if (reviewWinCount >= 5)
			{
				PlayerPrefs.SetString("reviewversion", "2.0.1");
				PlayerPrefs.SetInt("reviewcounter", 0);
				AskForReview();
			}
			else
			{
				PlayerPrefs.SetInt("reviewcounter", reviewWinCount);
			}
		}
		yield return new WaitForSeconds(1f);
		WinMenu(isHighScore);
	}
	public void ShowThemeUnlock()
	{
		DoPause(true);
		themePanel.SetActive(true);
	}
	public void CloseThemeUnlock()
	{
		DoPause(false);
		themePanel.SetActive(false);
	}
	private void LoadLevelScene()
	{
		Application.LoadLevel("LevelScene");
	}
	/// <summary>
	/// The timeScale check stops Escape from opening the pause menu over the win, lose, pause or
	/// store screens.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale != 0f && canPressEscape)
		{
			PauseMenu();
		}
	}
	public void SumbitGameCenterTotalScore()
	{
		int theme1Total = SavePlayerData.GetInt("t1total");
		int theme2Total = SavePlayerData.GetInt("t2total");
		int theme3Total = SavePlayerData.GetInt("t3total");
		int theme4Total = SavePlayerData.GetInt("t4total");
		int theme1Total2 = SavePlayerData.GetInt("t1total2");
		int theme2Total2 = SavePlayerData.GetInt("t2total2");
		int theme3Total2 = SavePlayerData.GetInt("t3total2");
		int theme4Total2 = SavePlayerData.GetInt("t4total2");
		int theme1Total3 = SavePlayerData.GetInt("t1total3");
		int theme2Total3 = SavePlayerData.GetInt("t2total3");
		int theme3Total3 = SavePlayerData.GetInt("t3total3");
		int theme4Total3 = SavePlayerData.GetInt("t4total3");
		int totalScore = theme1Total + theme2Total + theme3Total + theme4Total + theme1Total2 + theme2Total2 + theme3Total2 + theme4Total2 + theme1Total3 + theme2Total3 + theme3Total3 + theme4Total3;
	}
	private int GetCurrentIndex()
	{
		return LevelOrder.GetCurrentIndex();
	}
	private string SetCurrentIndex(int level)
	{
		return LevelOrder.SetCurrentIndex(level);
	}
	private int GetLevel3Star(int levelIndex)
	{
		return LevelOrder.GetLevel3Star(levelIndex);
	}
	private int GetLevel2Star(int levelIndex)
	{
		return LevelOrder.GetLevel2Star(levelIndex);
	}
	/// <summary>
	/// With air strikes in stock, it sets the flag and shows a native Yes/No alert; the answer
	/// arrives in alertButtonClicked. Without stock, it opens the store.
	/// </summary>
	public void AskToUseAirStrike()
	{
		int airStrikeCount = StoreController.AirStrikeCount();
		if (airStrikeCount > 0)
		{
			askToUseAirstrike = true;
			EtceteraAndroid.showAlert(string.Empty, "Use an Air Strike?\nYou have " + StoreController.AirStrikeCount() + ".", "Yes", "No");
		}
		else
		{
			askToUseAirstrike = false;
			ShowStore();
		}
	}
	/// <summary>
	/// Resumes play, fires the strike, marks it for scoring, saves the decremented count, refreshes
	/// every label and logs the use.
	/// </summary>
	public void UseAirStrike()
	{
		int airStrikeCount = StoreController.AirStrikeCount();
		if (airStrikeCount > 0)
		{
			ResumeGameFromPause();
			AirStrike.DoAirStrike();
			usedAirstrike = true;
			airStrikeCount--;
			StoreController.SetAirStrikeCount(airStrikeCount);
			UpdateAirStrikeText(airStrikeCount);
			UnityAnalyticsIntegration.UsedAirStrike(levelIndex, airStrikeCount);
		}
		else
		{
			ShowStore();
		}
	}
	private void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
	}
	/// <summary>
	/// Only "Yes" acts. With the air strike flag cleared, it leaves for the menu's store.
	/// </summary>
	public static void alertButtonClicked(string buttonTitle)
	{
		if (buttonTitle == "Yes")
		{
			if (askToUseAirstrike)
			{
				instance.UseAirStrike();
			}
			else
			{
				instance.MainMenuToStore();
			}
		}
	}
	public void UpdateAirStrikeText(int count)
	{
		for (int i = 0; i < airStrikeText.Length; i++)
		{
			airStrikeText[i].SetAirStrikeText(count);
		}
	}
	/// <summary>
	/// The toggle is inverted: on mutes both music and effects.
	/// </summary>
	public void UpdateSoundSetting()
	{
		if (!soundSetting.isOn)
		{
			SoundManager.SetMusic(true);
			SoundManager.SetSoundFX(true);
		}
		else
		{
			SoundManager.SetMusic(false);
			SoundManager.SetSoundFX(false);
		}
		SoundManager.PlaySoundFX(buttonPressSound);
	}
	public void ShowStore()
	{
		AdServiceController.HideBannerAd();
		DoPause(true);
		storePanel.SetActive(true);
	}
	public void CloseStorePanel()
	{
		AdServiceController.ShowBannerAd();
		// Closing the store over the lose or pause screen must keep time stopped.
		if (!losePanel.activeSelf && !pausePanel.activeSelf)
		{
			DoPause(false);
		}
		storePanel.SetActive(false);
	}
	/// <summary>
	/// Pausing stops time and silences zombie sounds. Resuming plays the click, sets
	/// ProjectileManager.pauseUpdate to 1 and restores normal time.
	/// </summary>
	private void DoPause(bool pause)
	{
		if (pause)
		{
			Time.timeScale = 0f;
			ZombieManager.StopZombieSounds();
		}
		else
		{
			SoundManager.PlaySoundFX(buttonPressSound);
			ProjectileManager.pauseUpdate = 1;
			Time.timeScale = 1f;
		}
	}
	/// <summary>
	/// Grants one free air strike and pauses. Each of the rate panels' close handlers unpauses.
	/// </summary>
	private void AskForReview()
	{
		rateEnjoying = false;
		DoPause(true);
		int airStrikeCount = StoreController.AirStrikeCount();
		airStrikeCount++;
		StoreController.SetAirStrikeCount(airStrikeCount);
		UpdateAirStrikeText(airStrikeCount);
		ratePanelAsk.SetActive(true);
	}
	public void AskForReviewPositive()
	{
		rateEnjoying = true;
		ratePanelAsk.SetActive(false);
		ratePanelPositive.SetActive(true);
	}
	public void AskForReviewNegative()
	{
		ratePanelAsk.SetActive(false);
		ratePanelNegative.SetActive(true);
		rateEnjoying = false;
	}
	/// <summary>
	/// Each of these handlers hides its panel, unpauses and logs whether the player chose enjoying
	/// and which action they took.
	/// </summary>
	public void AskForReviewPositiveClose()
	{
		ratePanelPositive.SetActive(false);
		DoPause(false);
		UnityAnalyticsIntegration.ReviewPrompt(rateEnjoying, "close");
	}
	public void AskForReviewPositiveToRateScreen()
	{
		ratePanelPositive.SetActive(false);
		DoPause(false);
		UnityAnalyticsIntegration.ReviewPrompt(rateEnjoying, "rate");
		EtceteraAndroid.openReviewPageInPlayStore(false);
	}
	public void AskForReviewNegativeClose()
	{
		ratePanelNegative.SetActive(false);
		DoPause(false);
		UnityAnalyticsIntegration.ReviewPrompt(rateEnjoying, "close");
	}
	public void AskForReviewNegativeEmail()
	{
		UnityAnalyticsIntegration.ReviewPrompt(rateEnjoying, "email");
		EtceteraAndroid.showEmailComposer("contact@studio.example", "Stupid Zombies Feedback", string.Empty, false);
		ratePanelNegative.SetActive(false);
		DoPause(false);
	}
	private bool OutOfEnergy()
	{
		return false;
	}
	private IEnumerator ShowMorePlaysPopup()
	{
		yield return 1;
		morePlaysPopup.SetActive(true);
	}
	/// <summary>
	/// The callback refills energy only on success, but closes the popup in both cases.
	/// </summary>
	public void ShowEnergyVideoAd()
	{
		AdServiceController.ShowIncentiveVideo(delegate(bool success)
		{
			if (success)
			{
				SaveData.energy.Refill();
			}
			CloseMorePlaysPopup();
		});
	}
	public void CloseMorePlaysPopup()
	{
		morePlaysPopup.SetActive(false);
	}
	/// <summary>
	/// Closes the store first, then runs the offer and refreshes the air strike labels from the
	/// stored count.
	/// </summary>
	public void ShowTwitter()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		CloseStorePanel();
		StoreController.TwitterOffer();
		UpdateAirStrikeText(StoreController.AirStrikeCount());
	}
	public void ShowFacebook()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		CloseStorePanel();
		StoreController.FacebookOffer();
		UpdateAirStrikeText(StoreController.AirStrikeCount());
	}
	/// <summary>
	/// On success, it uses up the offer, adds one strike and refreshes the labels. The store closes
	/// either way.
	/// </summary>
	public void ShowAirStrikeVideoAd()
	{
		AdServiceController.ShowIncentiveVideo(delegate(bool success)
		{
			if (success)
			{
				SaveData.airStrikeOffer.Use();
				StoreController.AddAirStrike();
				UpdateAirStrikeText(StoreController.AirStrikeCount());
				StoreController.ShowEarnedMessage();
			}
			CloseStorePanel();
		});
	}
	/// <summary>
	/// Only the first call per level load is sent; later calls do nothing.
	/// </summary>
	private void SubmitLevelData(int level, string result, int score, int stars, bool airstrike, float gameTime)
	{
		if (canSubmitData)
		{
			UnityAnalyticsIntegration.LevelPlayed(level, result, score, stars, airstrike, gameTime);
			canSubmitData = false;
		}
	}
}
