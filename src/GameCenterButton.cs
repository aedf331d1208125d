/*
 * Destroys its own game object from Start, once the scene begins running.
 */
using UnityEngine;

public class GameCenterButton : MonoBehaviour {
	void Start () {
		Object.Destroy(gameObject);	
	}
}
