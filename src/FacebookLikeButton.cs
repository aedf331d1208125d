/*
 * Removes its object once the fbLiked preference exists, checking on awake and on every resume.
 */
using UnityEngine;

public class FacebookLikeButton : MonoBehaviour {

	void Awake () {
		CheckIfShouldDestroy();
	}
	
	void OnApplicationPause (bool pause) {
		if(!pause)
		{
			CheckIfShouldDestroy();
		}
	}
	
	void CheckIfShouldDestroy()
	{
		if(PlayerPrefs.HasKey("fbLiked"))	
		{
			Destroy(gameObject);
		}
	}
}
