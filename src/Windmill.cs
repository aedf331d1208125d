using UnityEngine;

/// <summary>
/// Moves the rotor to the world origin on wake.
/// </summary>
public class Windmill : MonoBehaviour
{
    public GameObject rotor;
    void Awake()
    {
        // move the rotor at run time to get rid of free floating children. they will create motion on game object
        rotor.transform.position = new Vector3(0, 0, 0);
    }
}
