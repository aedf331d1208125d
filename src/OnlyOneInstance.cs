/*
 * Keeps the first awakened instance in a static field and destroys any later duplicate.
 */
using UnityEngine;

public class OnlyOneInstance : MonoBehaviour {
	
	private static OnlyOneInstance instance;
	
	void Awake(){
		
		if(instance){
			Object.Destroy(gameObject);
		} else {
			instance = this;
		}
	}
}
