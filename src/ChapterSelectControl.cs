/*
 * Drives the chapter select tabs. Chapter 1 reads star keys with no suffix, while chapters 2 and 3
 * append "2" or "3". The summed stars of four themes go to every theme button, and each tab shows
 * a completion percentage. The static ForceSetActiveChapter needs an instance to have awoken
 * first.
 */
using UnityEngine;

public class ChapterSelectControl : MonoBehaviour
{
	private static ChapterSelectControl instance;
	
	public ChapterSelectToggle chapter1Tab;
	public ChapterSelectToggle chapter2Tab;
	public ChapterSelectToggle chapter3Tab;
	
	public ThemeButton[] themeButtons;
	
	void Awake()
	{
		if(!instance)
		{
			instance = this;
		}
	}
	
	public void SetChapter1()
	{
		SoundManager.PlaySoundFX(MainMenu.instance.buttonPressSound);
		SetActiveChapter(1);
	}
	
	public void SetChapter2()
	{
		SoundManager.PlaySoundFX(MainMenu.instance.buttonPressSound);
		SetActiveChapter(2);
	}
	
	public void SetChapter3()
	{
		SoundManager.PlaySoundFX(MainMenu.instance.buttonPressSound);
		SetActiveChapter(3);
	}
	
	public static void ForceSetActiveChapter(int chapter)
	{
		//turn the tabs toggle to the correct chapter
		instance.chapter1Tab.SetToggle(chapter == 1 ? true : false);
		instance.chapter2Tab.SetToggle(chapter == 2 ? true : false);
		instance.chapter3Tab.SetToggle(chapter == 3 ? true : false);
		
		//set the title red indicators
		instance.chapter1Tab.SetCompetion(instance.GetCompletionPercent(string.Empty));
		instance.chapter2Tab.SetCompetion(instance.GetCompletionPercent("2"));
		instance.chapter3Tab.SetCompetion(instance.GetCompletionPercent("3"));
	}
	
	void SetActiveChapter(int chapter)
	{
		// Any chapter number other than 2 or 3 falls back to the unsuffixed keys of chapter 1.
		string chapterString = string.Empty;
		if(chapter == 2) {
			chapterString = "2";
		}
		if(chapter == 3) {
			chapterString = "3";
		}
			
		int totalStars = GetStarTotal(chapterString);
		
		for(int i = 0; i < themeButtons.Length; i++)
		{
			themeButtons[i].SetChapter(chapter, chapterString, totalStars);
		}
	}
	
	int GetStarTotal(string chapterString)
	{
		return SavePlayerData.GetInt("t1stars" + chapterString) + SavePlayerData.GetInt("t2stars" + chapterString) + SavePlayerData.GetInt("t3stars" + chapterString) + SavePlayerData.GetInt("t4stars" + chapterString);
	}
	
	int GetCompletionPercent(string chapterString)
	{
		int starTotal = GetStarTotal(chapterString);
		
		// The star total is divided by 720 and the percent is truncated, so 360 stars show 50 and
		// 719 stars show 99.
		float percent = starTotal/(30f*3f*8f);
		
		return (int)(percent * 100f);
	}
}
