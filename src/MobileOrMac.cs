using UnityEngine;

public class MobileOrMac : MonoBehaviour {
	
	/// <summary>
	/// If isMobile is true, this is only available on mobile platforms.
	/// </summary>
	public bool isMobile = true;
	
	/// <summary>
	/// With isMobile false the object is destroyed on wake.
	/// </summary>
	void Awake(){
		if(!isMobile){
			Object.Destroy(gameObject);
		}
	}
}
