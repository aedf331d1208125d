/*
 * Holds a reference to an air strike button object set in the inspector.
 */
using UnityEngine;

public class NoIAPAirStrikeButton : MonoBehaviour
{
    public GameObject airStikeButton;
}
