using UnityEngine;

/// <summary>
/// Load platform prefab, nested under an IterminalPrefab.
/// Builds a prefab corresponding to platform and makes it a child of the IterminalPrefab (parent).
/// 
/// Helps to layout objects on different platforms and in different versions (free/paid/android).
/// </summary>
public class LoadPlatformPrefab : MonoBehaviour {

	/// <summary>
	/// Prefab file name, located in the Resources folder.
	/// </summary>
	public string android = string.Empty;
	public string androidCenter = string.Empty;
	public string iphone = string.Empty;
	public string mac = string.Empty;
	
	/// <summary>
	/// Determines which platform version to build, puts it as a child of this parent.
	/// </summary>
	void Awake () {

		// Only the android prefab is loaded; the other name fields are not used here.
		LoadPrefab(android);
	}
	
	/// <summary>
	/// Loads the prefab, and sets the parent to this object's parent
	/// </summary>
	/// <param name='prefabName'>
	/// Prefab name.
	/// </param>
	private void LoadPrefab(string prefabName){
		// An empty name loads nothing.
		if(prefabName != string.Empty){
			GameObject obj = Instantiate(Resources.Load(prefabName), transform.position, transform.rotation) as GameObject;
			// Parented to this object's parent, not to this object, so it sits beside it and takes
			// its position and rotation.
			obj.transform.parent = transform.parent;	
		}
	}
}
