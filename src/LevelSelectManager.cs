/*
 * Runs the level select panel. On enable it sets the chapter and stage titles, restores the scroll
 * offset saved for that chapter and theme, and shows the theme's total score and stars; on disable
 * it saves the offset again. StartLevel turns a button's index into a global level number by
 * adding the theme and chapter offset, records it, then loads the level scene one frame after
 * showing the loading image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelSelectManager : MonoBehaviour {

	public Text chapterTitle;
	public Text stageTitle;
	public Text totalScore;
	public Text totalStars;
	
	public RectTransform scrollObject;
	public ScrollRect scrollRect;
	private string chapterString;
	public float defaultScrollX = 2000;
	
	void OnEnable() {
		scrollRect.StopMovement();
		
		string chapter = PlayerPrefs.GetString("chapter");
		if(string.IsNullOrEmpty(chapter)){
			chapter = "1";
		}
		chapterTitle.text = "Chapter " + chapter;
		int currentTheme = PlayerPrefs.GetInt("themenmbr");
		stageTitle.text = "Stage "+ currentTheme;
		
		float scroll = defaultScrollX;
		
		// Chapter 2 with theme number 3 gives the key scroll23; without a saved key the default
		// offset is used.
		string scrollID = "scroll" +chapter+ PlayerPrefs.GetInt("themenmbr");
		if(PlayerPrefs.HasKey(scrollID)){
			scroll = PlayerPrefs.GetFloat(scrollID);
		} 
		
		Vector2 pos = scrollObject.anchoredPosition;
		pos.x = scroll;
		scrollObject.anchoredPosition = pos;
		
		SetTotalText();
	}
	
	private void OnDisable(){
		string chapter = PlayerPrefs.GetString("chapter");
		if(string.IsNullOrEmpty(chapter)){
			chapter = "1";
		}
		string scrollID = "scroll" + chapter + PlayerPrefs.GetInt("themenmbr");
		PlayerPrefs.SetFloat(scrollID, scrollObject.anchoredPosition.x);
	}
	
	/// <summary>
	/// The offset matches LevelButton's star lookup: theme_2 in chapter 3 with index 7 gives 60 +
	/// 480 + 7 = 547, stored as ltli for MainMenu to map back to a scroll position.
	/// </summary>
	public void StartLevel(int levelIndex) {
		string theme = PlayerPrefs.GetString("theme");
		int themeOffset = 0;
		if(theme == "theme_2"){
			themeOffset = 60;
		} else if(theme == "theme_3"){
			themeOffset = 120;
		} else if(theme == "theme_4"){
			themeOffset = 180;
		}
		
		string chapter = PlayerPrefs.GetString("chapter");
		if(chapter == "2"){
			themeOffset +=240;
		}
		
		if(chapter == "3"){
			themeOffset +=480;
		}

		
		//offset the level index by the theme
		string levelString = LevelOrder.SetCurrentIndex(levelIndex +themeOffset);
		
		PlayerPrefs.SetString("ltl",levelString);
		//save last level as index
		PlayerPrefs.SetInt("ltli", levelIndex+themeOffset);
		
		StartCoroutine(DoLoadLevel());
		
	}
	
	IEnumerator DoLoadLevel()
	{
		AdServiceController.CacheInterstitialAd("MainMenu");
		Level.adCounter = 0;
		
		SoundManager.StopMusic(MainMenu.instance.gameObject);
		AdServiceController.HideBannerAd();
		
		MainMenu.instance.loadingImage.SetActive(true);
		// Waiting one frame lets the loading image be drawn before the scene load starts.
		yield return 0;
		
		Application.LoadLevel("LevelScene");
	}
	
	/// <summary>
	/// Keys combine the theme number with the raw chapter string, so chapter 1, which MainMenu
	/// stores as empty, reads t1total with no suffix.
	/// </summary>
	private void SetTotalText(){
		
		string theme = PlayerPrefs.GetString("theme");
		string chapter = PlayerPrefs.GetString("chapter");
		
		string totalScoreString = string.Empty;
		string starsKeyString = string.Empty;
		if(theme == "theme_2"){
			totalScoreString = "t2total"+chapter;
			starsKeyString = "t2stars"+chapter;
		} else if(theme == "theme_3"){
			totalScoreString = "t3total"+chapter;
			starsKeyString = "t3stars"+chapter;
		} else if(theme == "theme_4"){
			totalScoreString = "t4total"+chapter;
			starsKeyString = "t4stars"+chapter;
		} else if(theme == "theme_1"){
			totalScoreString ="t1total"+chapter;
			starsKeyString ="t1stars"+chapter;
		}
		totalScore.text = SavePlayerData.GetInt(totalScoreString).ToString();
		totalStars.text = SavePlayerData.GetInt(starsKeyString).ToString()+"/180";
	}
	
	public void SetScrollLocation(int level){
		float xlocation = 2000;
		// Bands of 15 levels map to offsets 2000, 1000, 0 and -1000; level 20 falls in the second
		// band and gives 1000.
		if(level <15){
			xlocation = 2000;
		} else if(level <30){
			xlocation = 1000;
		} else if(level <45){
			xlocation = 0;
		} else {
			xlocation = -1000;
		}
		Vector2 pos = scrollObject.anchoredPosition;
		pos.x = xlocation;
		scrollObject.anchoredPosition = pos;
		
	}
}
