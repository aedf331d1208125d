using UnityEngine;

/// <summary>
/// iPhone or iPad.
/// </summary>
public class IPhoneOrIPad : MonoBehaviour {
	
	public bool iphoneOnly = false;
	
	
	/// <summary>
	/// Destroys the object on wake whatever iphoneOnly is set to.
	/// </summary>
	void Awake(){
         Object.Destroy(gameObject);
	}
}
