/*
 * Two seconds after start, logs the name and first material of each active mesh renderer in the
 * scene.
 */
using System.Collections;
using UnityEngine;

public class Test : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(2);
        MeshRenderer[] mats = FindObjectsOfType(typeof(MeshRenderer)) as MeshRenderer[];
        foreach (MeshRenderer mr in mats)
        {
            Debug.Log(mr.gameObject.name + " : " + mr.materials[0].name);
        }
    }
}
