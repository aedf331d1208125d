/*
 * Frame-by-frame sprite animation run by a coroutine: PlayAnim starts it unless it is already
 * playing, each sprite is held 1/framesPerSec seconds, and StopAnim ends it after the current
 * wait.
 */
using System.Collections;
using UnityEngine;

public class UnitySpriteAnimate : MonoBehaviour
{
    public string animationName;
    public SpriteRenderer spriteRenderer;
    public Sprite[] sprites;
    public float framesPerSec=15;
    public bool loop;
    [HideInInspector]
    public bool animPlaying;
    private float frameDelay;
    private bool stopAnim;
    
    public void PlayAnim()
    {
        if (!animPlaying)
        {   
            StartCoroutine( DoPlayAnim());
        }
        else
            Debug.Log("animation already Playing");
    }
    
   
    public void StopAnim()
    {
        stopAnim = true;
    }

    IEnumerator DoPlayAnim()
    {
        stopAnim = false;             
        // At the default 15 frames per second each sprite shows for about 0.067 seconds.
        frameDelay = 1 / framesPerSec;
        animPlaying = true;
       
        int spriteIndex = 0;

        while (!stopAnim)
        {
            spriteRenderer.sprite = sprites[spriteIndex];
            spriteIndex++;

            if (spriteIndex >= sprites.Length)
                spriteIndex = 0;
         

            // Without loop, the index wrapping to 0 means the last sprite was just shown, so play
            // ends after its wait; with 3 sprites it shows 0, 1, 2 and stops.
            if (!loop && spriteIndex == 0)
                stopAnim = true;


           
            yield return new WaitForSeconds(frameDelay);
        }

        animPlaying = false;
    }
}
