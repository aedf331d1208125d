using UnityEngine;

public class Chapter2Free : MonoBehaviour {
	
	/// <summary>
	/// Deactivate this on if chapter 2 is selected.
	/// </summary>
	private void OnEnable() {
		// Chapter 1 is stored as an empty string, so only an explicit "2" hides the object.
		string chapter = PlayerPrefs.GetString("chapter");
		if(chapter == "2"){
			// Checked on every enable, so it is hidden again each time its parent panel is shown
			// while chapter 2 is selected.
			gameObject.SetActiveRecursively(false);
		}
	}
}
