/*
 * Describes one store pack by its air strike count and toggle, and plays the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreToggleItem : MonoBehaviour
{
    public int airStrikeCount;
    public Toggle toggle;
    public GameObject buttonPressSound;

    public void PlaySound()
    {
        SoundManager.PlaySoundFX(buttonPressSound);
    }
}
