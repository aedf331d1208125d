using UnityEngine;

/// <summary>
/// Move object by platform.
/// Position objectys based on the current platform.
/// </summary>
public class MoveObjectByPlatform : MonoBehaviour {

	public Vector3 androidOffset;   //specify in objects the position offset based on platform
	public Vector3 iphoneOffset;
	public Vector3 macOffset;
	
	/// <summary>
	/// Adjusts the text position based on the current platform.
	/// </summary>
	void Awake(){
		// Only androidOffset is applied on wake.
		MoveByOffset(androidOffset);
	}
	
	/// <summary>
	/// Move the object by the specified offset.
	/// </summary>
	/// <param name='offset'>
	/// Position offset.
	/// </param>
	public void MoveByOffset(Vector3 offset){
		// The offset is added in world space, once per call.
		Vector3 newPosition = this.transform.position;
		newPosition += offset;
		transform.position = newPosition;
	}
   
}
