/*
 * Floor switch for a TriggerMovingPlatform: an object on layer 9 or 15 entering it flips the on
 * state, swaps the on and off visuals and sends the new state to the platform, then ignores
 * further entries for 0.1 seconds.
 */
using System.Collections;
using UnityEngine;

public class TriggerMovingPlatformTrig : MonoBehaviour
{
    public TriggerMovingPlatform trigPlatform;

    public GameObject triggerOff;
    public GameObject triggerOn;

    private bool isOn;
    private bool canTrigger;

    void Awake()
    {
        canTrigger = true;
        isOn = false;
        // Starts off, so the off visual shows and the platform is not told to move.
        SetTriggerOn(isOn);
    }

    void OnTriggerEnter(Collider c)
    {
        if (canTrigger)
        {
            if (trigPlatform != null)
            {

                if (c.gameObject.layer == 9 || c.gameObject.layer == 15)
                {
                    isOn = !isOn;
                    SetTriggerOn(isOn);
                    trigPlatform.TriggerHit(isOn);

                    // disable for a bit so level moving platform can finish before triggering again
                    canTrigger = false;
                    StartCoroutine(DoDelay());

                }
            }
        }
    }
    void SetTriggerOn(bool on)
    {
        triggerOn.SetActive(on);
        triggerOff.SetActive(!on);
    }

    IEnumerator DoDelay()
    {
        yield return new WaitForSeconds(0.1f);
        canTrigger = true;
    }
}
