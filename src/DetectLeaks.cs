/*
 * Debug overlay that lists, on every GUI pass, how many loaded objects exist in total and per
 * type, counting assets and hidden objects too, and once after start logs each mesh renderer's
 * object and shared material name.
 */
using System.Collections;
using UnityEngine;

public class DetectLeaks : MonoBehaviour
{
    void OnGUI()
    {
        GUILayout.Label("All " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length);
        GUILayout.Label("Textures " + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length);
        GUILayout.Label("AudioClips " + Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length);
        GUILayout.Label("Meshes " + Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length);
        GUILayout.Label("Materials " + Resources.FindObjectsOfTypeAll(typeof(Material)).Length);
        GUILayout.Label("GameObjects " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length);
        GUILayout.Label("Components " + Resources.FindObjectsOfTypeAll(typeof(Component)).Length);
    }

    IEnumerator Start()
    {
        // Yielding a plain number only waits until the next frame before the renderers are listed.
        yield return 10;

        MeshRenderer[] mats = Resources.FindObjectsOfTypeAll(typeof(MeshRenderer)) as MeshRenderer[];
        foreach (MeshRenderer mr in mats)
        {
            Debug.Log("MeshRenderer: " + mr.gameObject.name + " : " + mr.sharedMaterial.name);
        }
    }
}
