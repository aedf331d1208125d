using UnityEngine;

public class FreeOrPaid : MonoBehaviour {

	/// <summary>
	/// If isFree is true, this is only available in the Free Version and wil be destroyed in the Paid version.
	/// </summary>
	public bool isFree = true;
	
	/// <summary>
	/// Objects marked paid-only (isFree false) are destroyed as soon as they wake.
	/// </summary>
	void Awake(){
		if(!isFree){
			Object.Destroy(gameObject);
		}
	}
}
