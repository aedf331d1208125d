/*
 * Shows the player's air strike count as "x" plus the number on a text label, and blanks the label
 * when none remain.
 */
using UnityEngine;

using UnityEngine.UI;

public class AirStrikeText : MonoBehaviour
{
    public Text airStrikeText;

    void Start()
    {
        SetAirStrikeText(StoreController.AirStrikeCount());
    }

    public void SetAirStrikeText(int number)
    {
        if (number > 0)
        {
            airStrikeText.text = "x" + number;
        }
        else
        {
            airStrikeText.text = string.Empty;
        }
    }


}
