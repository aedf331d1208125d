/*
 * Shows one theme on the chapter select page. SetChapter records the chapter, stores how many
 * stars unlock this theme, and builds the score and star keys. It then either shows the locked
 * section with the star requirement or enables the button with the saved totals. The theme buttons
 * hand the chapter number to MainMenu, which stores the chapter and theme and opens level select.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeButton : MonoBehaviour {

	public MainMenu menu;
	public Button themeButton;
	public string themeName = "theme_1";
	public string chapterString = string.Empty;
	public GameObject unlockedSection; 
	public Text totalScore;
	public Text totalStars;
	public GameObject lockedSection; 
	public int starUnlockCount = 0;
	public Text starsToUnlockText;
	
	//used to keep track of whether this is chapter one or two.
	private int currentChapter = 1;
	
	private string themeScoreID = string.Empty;
	private string themeStarsID = string.Empty;
	
	private int totalStarCount;
	
	/// <summary>
	/// theme_3 with chapter string 2 gives the keys t3total2 and t3stars2 and writes
	/// starUnlockCount to t3needed2; an unknown theme leaves the keys empty.
	/// </summary>
	public void SetChapter(int chapter, string chptrString, int totalStars){
		totalStarCount = totalStars;
		currentChapter = chapter;
		chapterString = chptrString;
		if(themeName == "theme_2"){//si
			themeScoreID = "t2total"+chapterString;
			themeStarsID = "t2stars"+chapterString;
			PlayerPrefs.SetInt("t2needed"+chapterString, starUnlockCount);
		} else if(themeName == "theme_3"){//tp
			themeScoreID = "t3total"+chapterString;
			themeStarsID = "t3stars"+chapterString;
			PlayerPrefs.SetInt("t3needed"+chapterString, starUnlockCount);
		
		} else if(themeName == "theme_4"){//f
			themeScoreID = "t4total"+chapterString;
			themeStarsID = "t4stars"+chapterString;
			PlayerPrefs.SetInt("t4needed"+chapterString, starUnlockCount);
		} else if(themeName == "theme_1"){//ge t1
			PlayerPrefs.SetInt("t1needed"+chapterString, starUnlockCount);
			themeScoreID = "t1total"+chapterString;
			themeStarsID = "t1stars"+chapterString;
		}
		SetThemeButton();
	}

	public void Theme1Button() {
		menu.SetTheme1AndPanel(currentChapter);
	}
	
	public void Theme2Button() {
		menu.SetTheme2AndPanel(currentChapter);
	}
	
	public void Theme3Button() {
		menu.SetTheme3AndPanel(currentChapter);
	}
	
	public void Theme4Button() {
		menu.SetTheme4AndPanel(currentChapter);
	}
	
	private void SetThemeButton(){
		// Locked while the passed total is below the requirement: 40 stars against 60 stays
		// locked, and a requirement of 0 opens with any non-negative total.
		if(totalStarCount < starUnlockCount){
			unlockedSection.SetActive(false);
			lockedSection.SetActive(true);
			starsToUnlockText.text = starUnlockCount.ToString();
			themeButton.interactable = false;
		} else {
			unlockedSection.SetActive(true);
			lockedSection.SetActive(false);
			themeButton.interactable = true;
			SetTotalText();
		}
	}
	
	private void SetTotalText(){
		
		totalScore.text = SavePlayerData.GetInt(themeScoreID).ToString();
		totalStars.text = SavePlayerData.GetInt(themeStarsID).ToString()+"/180";
	} 
}
