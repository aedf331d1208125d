/*
 * Holds text, button and lives fields for a main menu energy display.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEnergyMainMenu : MonoBehaviour
{
    public Text playsLeftText;
    public Text moreInText;

    private int currentLives;
    public Button moreButton;
}
