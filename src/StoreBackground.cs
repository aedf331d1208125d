/*
 * Defines a component with no members; it does nothing when attached.
 */
using UnityEngine;

public class StoreBackground : MonoBehaviour {
	
}
