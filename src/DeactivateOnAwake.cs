/*
 * Switches off its GameObject and all its children as soon as it awakes.
 */
using UnityEngine;

public class DeactivateOnAwake : MonoBehaviour {

	void Awake()
	{
		gameObject.SetActiveRecursively(false);
	}
}
