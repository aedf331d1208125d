/*
 * Drives one level select button. Each time it is enabled it checks the unlock count for the
 * current theme and chapter. If the level is locked, it shows the locked sprite, hides the number
 * and stars, and disables the button. Otherwise it enables the button and shows the number and the
 * stars earned. The keys come from MainMenu's static theme and chapter, so those must be set
 * before the panel is enabled. A press passes the index to LevelSelectManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {
	
	public int levelIndex = 0;
	public Text levelNumber;
	private string unlockPref;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public Sprite lockedImage;
	public Sprite unLockedImage;
	public Image buttonImage;
	public Button theButton;
	
	public LevelSelectManager levelSelectManager;
	
	void Awake(){
	}
	
	void Start(){
		levelNumber.text = ""+(levelIndex+1);
	}
	
	
	void OnEnable() {
		SetButton();
	}
	
	public void SetStars(){
		
		int levelNumber = levelIndex + GetLevelOffset();
		int storedNumber = SavePlayerData.GetInt("lvstars"+levelNumber);
		

		if(storedNumber > 2){//3 stars earned
			star3.SetActive(true);
		} else {
			star3.SetActive(false);
		}
		
		if(storedNumber > 1){//2 stars earned
			star2.SetActive(true);
		} else {
			star2.SetActive(false);
		}
		
		if(storedNumber > 0){//1 star earned
			star1.SetActive(true);
		} else {
			star1.SetActive(false);
		}

	}
	
	public void SetButton(){
		string theme = MainMenu.theme;
		string chapter = MainMenu.chapterNumber;
		if(theme == "theme_2"){
			unlockPref = "thm2unlock"+chapter;
		} else if(theme == "theme_3"){
			unlockPref = "thm3unlock"+chapter;
		} else if(theme == "theme_4"){
			unlockPref = "thm4unlock"+chapter;
		} else {
			unlockPref = "thm1unlock"+chapter;
		}
		
		if(IsLocked()){
			levelNumber.gameObject.SetActive (false);
			star1.SetActive(false);
			star2.SetActive(false);
			star3.SetActive(false);
			buttonImage.sprite = lockedImage;
			theButton.interactable = false;
		} else {
			levelNumber.gameObject.SetActive(true);
			theButton.interactable = true;
			buttonImage.sprite = unLockedImage;
			SetStars();
		}
	}
	
	/// <summary>
	/// Levels up to and including the stored count are open: a count of 4 unlocks indices 0 to 4.
	/// </summary>
	private bool IsLocked(){
		int unlockLevels = SavePlayerData.GetInt(unlockPref);
		if(levelIndex > unlockLevels){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Theme 3 in chapter 2 gives 120 + 240 = 360, so index 5 reads its stars from lvstars365.
	/// </summary>
	private int GetLevelOffset(){
		int levelOffset = 0;
		string theme = MainMenu.theme;
		if(theme == "theme_2"){
			levelOffset = 60;
		} else if(theme == "theme_3"){
			levelOffset = 120;
		} else if(theme == "theme_4"){
			levelOffset = 180;
		}
		
		string chapter = PlayerPrefs.GetString("chapter");
		if(chapter == "2"){
			levelOffset +=240;
		}
		
		if(chapter == "3"){
			levelOffset +=480;
		}
		
		return levelOffset;
	}
	
	public void Pressed() {
		levelSelectManager.StartLevel(levelIndex);
	}
	static int tapjoyDelayCount = 0;
}
