/*
 * Adds a Chartboost component, looked up by its type name, when this object wakes.
 */
using UnityEngine;

public class LoadChartboost : MonoBehaviour {

	void Awake () {
		gameObject.AddComponent("Chartboost");
	}
}
