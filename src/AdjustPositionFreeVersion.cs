using UnityEngine;

/// <summary>
/// Shifts the object once, in world space, by posOffset when it wakes.
/// </summary>
public class AdjustPositionFreeVersion : MonoBehaviour {

	/// <summary>
	/// Moves a game object by a specified position offset. This is specific to free and paid versions
	/// since some menu items have different amounts of text.
	/// </summary>
	public Vector3 posOffset = Vector3.zero;
	
	void Awake(){
		Vector3 pos = transform.position;
		pos += posOffset;
		transform.position = pos;
	}
}
