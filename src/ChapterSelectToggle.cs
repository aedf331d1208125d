/*
 * Chapter selection entry driven by a UI toggle: when on, it recolors its title and subtitle,
 * shifts its rect by selectedOffset from the position captured in Awake and fires clickEvent; when
 * off, it restores the colors and position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ChapterSelectToggle : MonoBehaviour
{
    public Toggle toggle;
    public Vector2 selectedOffset;
    private RectTransform rect;
    private Vector2 startOffset;

    public Text title;
    public Text subtitle;

    public Color selectedColor;
    public Color unSelectedColor;

    public UnityEvent clickEvent;

    void Awake()
    {
        rect = gameObject.GetComponent<RectTransform>();
        // The resting position is captured once here, so the selected offset is always added to it
        // rather than accumulating across toggles.
        startOffset = rect.anchoredPosition;
    }

    public void SetToggle(bool on)
    {
        toggle.isOn = on;
        ToggleChanged();
    }

    public void SetCompetion(int completion)
    {
        subtitle.text = completion + "% Complete";
    }

    public void ToggleChanged()
    {
        if (toggle.isOn)
        {
            title.color = selectedColor;
            subtitle.color = selectedColor;
            rect.anchoredPosition = startOffset + selectedOffset;
            clickEvent.Invoke();
        }
        else
        {
            title.color = unSelectedColor;
            subtitle.color = unSelectedColor;
            rect.anchoredPosition = startOffset;
        }
    }
}
