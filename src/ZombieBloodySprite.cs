/*
 * Swaps its object's sprite for the blood-stained version when the owning zombie is killed.
 */
using UnityEngine;

public class ZombieBloodySprite : MonoBehaviour
{   
    public Sprite bloodVersion;
    private SpriteRenderer spriteRenderer;

    void Awake()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    public void ShowBloodyVersion()
    {
        spriteRenderer.sprite = bloodVersion;
    }
}
