/*
 * Plays the explosion sprite animation and flashes the level background. It also shakes the main
 * camera with random offsets of up to 0.2 units for half a second.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour
{
	public UnitySpriteAnimate usa;
	
	IEnumerator Start ()
	{
		usa.PlayAnim();
		
		Transform cameraTransform = Camera.main.transform;
		Vector3 shakeOffset = Vector3.zero;
		Vector3 startPos = cameraTransform.position;
		
		float shakeTime = 0.5f;
		float shakeAmount = 0.2f;
		
		LevelBackground.instance.PlayFlashEffect();
		
        while (shakeTime > 0) {
            shakeOffset = Random.insideUnitSphere * shakeAmount;
		
            shakeTime -= Time.deltaTime;
            cameraTransform.position = startPos + shakeOffset;
 
            yield return 0;
        }
               
        // The camera returns to the position it held when the shake began.
        cameraTransform.position = startPos;
		shakeOffset = Vector3.zero;
	}
}
