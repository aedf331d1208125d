/*
 * Fits the background to the screen shape: wider than 1.62, e.g. 1920x1080 at about 1.78, enlarges
 * this object by 1.2; narrower, e.g. 1280x800 at 1.6, grows the image rect 50 units past each edge
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleImageBackground : MonoBehaviour
{
    public Image background;

    void Start()
    {
        float aspectRatio = Screen.width / (Screen.height * 1f);

        if (aspectRatio > 1.62f)
        {
            transform.localScale *= 1.2f;
        }
        else
        {
            background.rectTransform.offsetMax = new Vector2(50, 50);
            background.rectTransform.offsetMin = new Vector2(-50, -50);
        }
    }
}
