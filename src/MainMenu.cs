/*
 * Controls the main menu scene. Awake picks the starting panel from the fromGame pref and defaults
 * the theme to theme_1. Start resets the time scale, starts music and banner ads, and decides
 * whether to show an interstitial. Button handlers switch between the main, theme select, level
 * select, store and more-plays panels, while menuState tracks which one Escape backs out of.
 * Choosing a theme writes the chapter, theme, theme number and leaderboard id to PlayerPrefs and
 * to the static theme and chapterNumber fields. LevelButton and LevelSelectManager read these when
 * the level select panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainMenu : MonoBehaviour {
	private const int MENU_MAIN = 0;
	private const int MENU_THEME = 1;
	private const int MENU_LEVEL_SELECT = 2;
	private const int MENU_STORE = 3;
	private const int MENU_MOREPLAYS = 4;
	public static MainMenu instance;

	//panels
	public GameObject levelSelectPanel;
	public GameObject themeSelectPanel;
	public GameObject mainPanel;
	public GameObject storePanel;
	public GameObject morePlaysPanel;
	
	public GameObject loadingImage;
	
	//level select
	public LevelSelectManager levelSelectManager;
	
	/// <summary>
	/// Shared with LevelButton, which reads it instead of PlayerPrefs; the SetTheme methods keep
	/// both in step.
	/// </summary>
	public static string theme = string.Empty;
		
	//prefab for the total stars object
	public GameObject starsPrefab;
	
	public GameObject buttonPressSound;
	
	public Toggle soundSetting;
	
	/// <summary>
	/// Holds the chapter as stored in the chapter pref: empty for chapter 1, otherwise 2 or 3.
	/// </summary>
	public static string chapterNumber = string.Empty;
	
	private int menuState;
	
	public static bool canShowStore = true;
	
	/// <summary>
	/// Reads "fromGame" to pick the starting panel: 1 is level select after a level, 2 is theme
	/// select from the back button, 3 is the store over the main panel, anything else is the main
	/// menu.
	/// </summary>
	void Awake() {
		// The first live MainMenu is kept; after a scene reload the destroyed old one tests false,
		// so the new one takes over.
		if(!instance){
            instance = this;
		}
		
		// firstStart is static, so it is cleared here and set again only when the menu opens fresh
		// from the logo screen.
		firstStart = false;
		
		theme = PlayerPrefs.GetString("theme");
		if(theme == null || theme == string.Empty){
			theme = "theme_1";
			PlayerPrefs.SetString("theme", theme);
		}
		loadingImage.SetActive(false);
		DeactivateAllPanels();
		int fromGame = PlayerPrefs.GetInt("fromGame");
		
		//coming form game, last level was won or quit
		if(fromGame == 1){
			menuState = MENU_LEVEL_SELECT;
			PlayerPrefs.SetInt("fromGame",0);
			
			//set Scroll bar location
			levelSelectPanel.SetActive(true);

			// ltli holds the global level number: 365 (theme_3 120 plus chapter 2 240 plus index
			// 5) gives 365 % 60 = 5, the index within the theme.
			int loadingLevel = PlayerPrefs.GetInt("ltli")%60;
			
			levelSelectManager.SetScrollLocation(loadingLevel);
			 
			// Re-applying the theme also rewrites the leaderboard id and opens the level select
			// panel.
			if(theme == "theme_1"){
				SetTheme1();
			} else if(theme == "theme_2"){
				SetTheme2();
			} else if(theme == "theme_3"){
				SetTheme3();
			} else if(theme == "theme_4"){
				SetTheme4();
			}
			PlayerPrefs.Save();
		} else if(fromGame == 2){ /// fromGame = 2 coming from back button, 0 if from logo screen
			menuState = MENU_THEME;
			DisplayThemeSelect();
			PlayerPrefs.SetInt("fromGame",0);
		} else if(fromGame == 3){
			// The main panel stays under the store, so closing the store goes back to it.
			mainPanel.SetActive(true);
			// If a Chartboost impression is on screen, ShowStore returns early, leaving only the
			// main panel active.
			ShowStore();
			
			PlayerPrefs.SetInt("fromGame",0);
		} else {
			firstStart = true;
			menuState = MENU_MAIN;
			mainPanel.SetActive(true);
		}
	}
	static bool firstStart = false;
	
	IEnumerator Start () {
		
		Time.timeScale = 1f;
		
		// The toggle means sound off, so it is checked when music is disabled.
		soundSetting.isOn = !SoundManager.GetMusic();
		
		SoundManager.PlayMusic(this.gameObject);
		AdServiceController.ShowBannerAd();
		
		if(firstStart){
			// The gameversion key marks a previous launch: the first launch only stores it and
			// skips the startup interstitial.
			if(PlayerPrefs.HasKey("gameversion")){
				AdServiceController.CacheAndShowInterstitialAd("StartUp");
			} else {
				PlayerPrefs.SetString("gameversion","2.0.1");
			}
		} else {
			// Returning from a level shows the MainMenu interstitial only if one is already
			// cached; DoLoadLevel requests it before each level.
			if(AdServiceController.HasInterstitial("MainMenu")){
				AdServiceController.ShowInterstitialAd("MainMenu");
			}
		}
		// firstStart stays true for 0.9 seconds after startup, then clears.
		yield return new WaitForSeconds(0.9f);
		firstStart = false;
	}
	//completely reset all the panels to false on awake
	
	
	private void DeactivateAllPanels()
	{
		levelSelectPanel.SetActive(false);
		themeSelectPanel.SetActive(false);
		mainPanel.SetActive(false);
		morePlaysPanel.SetActive(false);
		storePanel.SetActive(false);
	}

	public void ShowThemeSelect() {
		SoundManager.PlaySoundFX(buttonPressSound);
		DisplayThemeSelect();
	}
	
	private void DisplayThemeSelect(){
		menuState = MENU_THEME;
		themeSelectPanel.SetActive(true);
		levelSelectPanel.SetActive(false);
		mainPanel.SetActive(false);
		chapterNumber = PlayerPrefs.GetString("chapter");
		int activePage = 1;
		// An empty chapter or 1 selects page 1; any other value is parsed, so a non-numeric
		// chapter string would throw FormatException.
		if(!chapterNumber.Equals(string.Empty) && !chapterNumber.Equals("1")){
			activePage = int.Parse(chapterNumber);
		}
		ChapterSelectControl.ForceSetActiveChapter(activePage);
	}
	
	public void BackButtonFromStore() {
		AdServiceController.ShowBannerAd();
		storePanel.SetActive(false);
	}
	
	
	public void ShowMainMenu() {
		menuState = MENU_MAIN;
		SoundManager.PlaySoundFX(buttonPressSound);
		themeSelectPanel.SetActive(false);
		storePanel.SetActive(false);
		mainPanel.SetActive(true);
	}
	
	public void ShowStore() {
		
		if(ChartboostSDK.Chartboost.isImpressionVisible())
		{	
			return;	
		}
		
		AdServiceController.HideBannerAd();
		menuState = MENU_STORE;
		SoundManager.PlaySoundFX(buttonPressSound);
		storePanel.SetActive(true);
	}

	public void ShowMorePlays() {
		menuState = MENU_MOREPLAYS;
		SoundManager.PlaySoundFX(buttonPressSound);
		morePlaysPanel.SetActive(true);
	}
	
	/// <summary>
	/// Any chapter other than 2 or 3 is stored as an empty string, which the rest of the menu
	/// treats as chapter 1.
	/// </summary>
	public void SetTheme1AndPanel(int chapter){
		chapterNumber = string.Empty;
		if(chapter == 2){
			chapterNumber = "2";
		} if(chapter == 3){
			chapterNumber = "3";
		}
		PlayerPrefs.SetString("chapter", chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetTheme1();
	}
	
	public void SetTheme2AndPanel(int chapter){
		chapterNumber = string.Empty;
		if(chapter == 2){
			chapterNumber = "2";
		} if(chapter == 3){
			chapterNumber = "3";
		}
		PlayerPrefs.SetString("chapter", chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetTheme2();
	}
	
	public void SetTheme3AndPanel(int chapter){
		chapterNumber = string.Empty;
		if(chapter == 2){
			chapterNumber = "2";
		} if(chapter == 3){
			chapterNumber = "3";
		}
		PlayerPrefs.SetString("chapter", chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetTheme3();
	}
	
	public void SetTheme4AndPanel(int chapter){
		chapterNumber = string.Empty;
		if(chapter == 2){
			chapterNumber = "2";
		} if(chapter == 3){
			chapterNumber = "3";
		}
		PlayerPrefs.SetString("chapter", chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetTheme4();
	}
	
	public void SetTheme1() {

		theme = "theme_1";
		PlayerPrefs.SetString("theme", theme);
		PlayerPrefs.SetInt("themenmbr",1);
		
		// Reads the chapter pref, so SetTheme1AndPanel must store the chapter first; the
		// leaderboard id depends on it.
		string ch = PlayerPrefs.GetString("chapter");
		string leaderBoardID = "655584";
		if(ch == "2"){
			leaderBoardID = "655624";
		}
		if(ch == "3"){//chapter 3
			leaderBoardID = "938426";
		}
		
		PlayerPrefs.SetString("gcleaderboard",leaderBoardID);
		

		SetLevelSelectMenu();
	}
	
	public void SetTheme2() {

		theme = "theme_2";
		PlayerPrefs.SetString("theme", theme);
		PlayerPrefs.SetInt("themenmbr",2);
		string leaderBoardID = "655594";
		string ch = PlayerPrefs.GetString("chapter");
		if(ch == "2"){
			leaderBoardID = "666646";
		}
		if(ch == "3"){//chapter 3
			leaderBoardID = "938436";
		}
		
		PlayerPrefs.SetString("gcleaderboard",leaderBoardID);
		SetLevelSelectMenu();
	}
	
	public void SetTheme3() {
		theme = "theme_3";
		PlayerPrefs.SetString("theme", theme);
		PlayerPrefs.SetInt("themenmbr",3);
		
		string ch = PlayerPrefs.GetString("chapter");
		string leaderBoardID = "655604";
		if(ch == "2"){
			leaderBoardID = "695856";
		}
		if(ch == "3"){//chapter 3
			leaderBoardID = "938456";
		}
		
		PlayerPrefs.SetString("gcleaderboard",leaderBoardID);
		SetLevelSelectMenu();
	}
	
	public void SetTheme4() {
		theme = "theme_4";
		PlayerPrefs.SetString("theme", theme);
		PlayerPrefs.SetInt("themenmbr",4);
		
		string ch = PlayerPrefs.GetString("chapter");
		string leaderBoardID = "655614";
		if(ch == "2"){
			leaderBoardID = "715627";
		}
		if(ch == "3"){//chapter 3
			leaderBoardID = "938466";
		}
		
		PlayerPrefs.SetString("gcleaderboard",leaderBoardID);
		SetLevelSelectMenu();
	}

	
	/// <summary>
	/// Only hides theme select; the main panel is already hidden, either by DisplayThemeSelect or
	/// by DeactivateAllPanels in Awake.
	/// </summary>
	private void SetLevelSelectMenu(){
		menuState = MENU_LEVEL_SELECT;
		themeSelectPanel.SetActive(false);
		levelSelectPanel.SetActive(true);
	}
	
	public void UpdateSoundSetting(){
		// The toggle being on means muted: turning it off enables music and sound effects and
		// restarts the music.
		if(!soundSetting.isOn){
			SoundManager.SetMusic(true);
			SoundManager.PlayMusic(this.gameObject);
			SoundManager.SetSoundFX(true);
		} else {
			SoundManager.StopMusic(this.gameObject);
			SoundManager.SetMusic(false);
			SoundManager.SetSoundFX(false);
		}		
		SoundManager.PlaySoundFX(buttonPressSound);
	}

	public void ShowMoreGames() {
		SoundManager.PlaySoundFX(buttonPressSound);
		Application.OpenURL("http://market.android.com/developer?pub=TelriNex");
	}
	
	public void GameCenter() {
		SoundManager.PlaySoundFX(buttonPressSound);
		GRGameCenter.ShowLeaderboard();
	}
	
	public void GetSZ2() {
		UnityAnalyticsIntegration.CustomEvent("ButtonPressSZ2");
		SoundManager.PlaySoundFX(buttonPressSound);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.telrinex.sz2google");
	}

	public void QuitApp() {
		Application.Quit();
	}

	/// <summary>
	/// Escape goes back one level from theme or level select; on the main, store or more-plays
	/// panel it does nothing.
	/// </summary>
	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			switch (menuState) {
			case MENU_MAIN:
				 
				break;
			case MENU_THEME:
				ShowMainMenu();
				break;
			case MENU_LEVEL_SELECT:
				ShowThemeSelect();
				break;
			case MENU_STORE:
				
				break;
			case MENU_MOREPLAYS:
				
				break;
			}
		}
	}
	
	public void CloseMorePlaysPopup(){
		morePlaysPanel.SetActive(false);
	}
	
	/// <summary>
	/// Shows the energy video ad. Properly sets all the flags
	/// </summary>
	public void ShowEnergyVideoAd(){
		// The popup closes whether or not the video finished; energy is refilled only on success.
		AdServiceController.ShowIncentiveVideo( delegate(bool success){ 
			if(success){
				SaveData.energy.Refill();
			} 
			CloseMorePlaysPopup();
		});
	}
	
	/// <summary>
	/// Shows the twitter offer and closes the store.
	/// </summary>
	public void ShowTwitter(){
		SoundManager.PlaySoundFX(buttonPressSound);
		// Closing the store first hides the store panel and restores the banner before the offer
		// appears.
		BackButtonFromStore();
		StoreController.TwitterOffer();
	}
	
	/// <summary>
	/// Shows the facebook offer and closes the store.
	/// </summary>
	public void ShowFacebook(){
		SoundManager.PlaySoundFX(buttonPressSound);
		BackButtonFromStore();
		StoreController.FacebookOffer();
	}
	
	/// <summary>
	/// Shows the air strike video ad. Properly sets all the flags.
	/// </summary>
	public void ShowAirStrikeVideoAd(){
		// The store is closed even when the video did not finish; the strike is granted and the
		// earned message shown only on success.
		AdServiceController.ShowIncentiveVideo( delegate(bool success){ 
			if(success){
				SaveData.airStrikeOffer.Use();
				StoreController.AddAirStrike();
				StoreController.ShowEarnedMessage();
			}
			BackButtonFromStore();
		});
	}
}
