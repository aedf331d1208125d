using UnityEngine;

/// <summary>
/// Main menu load background.
/// Loads the background prefab and positions it based on the type of screen that is being used
/// </summary>
public class MainMenuLoadBackground : MonoBehaviour {
	
	/// <summary>
	/// The load for small screen size
	/// </summary>
	public string smallBackground;
	/// <summary>
	/// The prefab for ipad screen size
	/// </summary>
	public string largeBackground;
	
	/// <summary>
	/// Picks the small or large background by screen size and puts it at z 1.1, behind objects at z
	/// 0.
	/// </summary>
	void Awake() {
		//position at world center and instantiate the prefab. Parent instantiation to this object.
		transform.position = Vector3.zero;
		GameObject prefabObject;
		Object prefabLoaded;
		Vector3 adjust = new Vector3(0f,0f,1.1f);
		// A wrong prefab name makes Load return null, and the parenting below then fails.
		if(App.IsSmallScreen()){
			prefabLoaded = Resources.Load(smallBackground);
			prefabObject = Instantiate(prefabLoaded, adjust, Quaternion.identity) as GameObject;
		} else {
			prefabLoaded = Resources.Load(largeBackground);
			prefabObject = Instantiate(prefabLoaded, adjust, Quaternion.identity) as GameObject;
		}
		prefabLoaded = null;
		// Parenting keeps the background with the menu object and removes it along with it.
		prefabObject.transform.parent = transform;
	}
}
