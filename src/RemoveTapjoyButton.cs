using UnityEngine;

public class RemoveTapjoyButton : MonoBehaviour
{
	/// <summary>
	/// Removes the whole GameObject, not just this component, as soon as it loads.
	/// </summary>
	void Awake()
	{
		// This is a custom class for Tapjoy
		// So that people can use the same prefab and not worry
		// about extra actions occuring that they don't want
		Destroy (gameObject);
	}
}
