/*
 * Plays its sound on start and, if destroyOnFinish is set, waits frame by frame until the audio
 * stops, then destroys itself. With effects off the sound never starts, so the object is removed
 * at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundPrefab : MonoBehaviour
{
	public bool destroyOnFinish = true;

	IEnumerator Start()
	{
		SoundManager.PlaySoundFX(gameObject);
		if(destroyOnFinish)
		{
			while(audio.isPlaying)
			{
				yield return 0;
			}
			Destroy(gameObject);
		}
	}
}
