/*
 * Enlarges this object by 1.2 on screens wider than 1.62:1, such as 16:9.
 */
using UnityEngine;

public class ScaleBackground : MonoBehaviour {
	
	void Start () {
		float screenRatio = Screen.width/(Screen.height*1.0f);
		
		if(screenRatio >1.62f){
			transform.localScale *= 1.2f;
		}
	}
	
}
