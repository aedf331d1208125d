/*
 * Holds an array of prefab references assigned in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class PrefabPreloads : MonoBehaviour
{
	public GameObject[] preloads;
}
