/*
 * Keeps one persistent object that starts an analytics session on its first awake and ends it on
 * quit; later copies destroy themselves.
 */
using UnityEngine;

public class FlurryLoad : MonoBehaviour
{
	static FlurryLoad instance;
	
	void Awake()
	{
		if(!instance)
		{
			instance = this;
			
			DontDestroyOnLoad(gameObject);
				
			FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY" , false, false);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void OnApplicationQuit()
	{
		FlurryAndroid.onEndSession();
	}
}
