using UnityEngine;

/// <summary>
/// Available device type. Makes sure that a game object is only available on specified target platform(s).
/// </summary>
public class AvailableDeviceType : MonoBehaviour {
	
	public bool deleteWithNoIAP = false;
	public bool deleteWithProjectX = false;
	/// <summary>
	/// Specify which target platform(s) the game object will be available on.
	/// Set in Inspector.
	/// </summary>
	public bool iPhoneOK = true;
    public bool iPadOK = true;
    public bool osxOK = true;
    public bool androidOK = true;
	
	/// <summary>
	/// Awake this instance.
	/// Destroy if not on platform.
	/// </summary>
	void Awake(){
		// Only androidOK is checked; the other platform flags and the delete flags have no effect
		// here.
		bool shouldDelete = false;
		if(!androidOK) shouldDelete = true;
		
		// Destroy takes effect at the end of the frame, so other components on this object still
		// run their Awake.
		if(shouldDelete){
			Object.Destroy(gameObject);
		}
	}
}
