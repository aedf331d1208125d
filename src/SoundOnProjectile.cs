/*
 * Plays this object's sound effect, subject to the sound setting, whenever it collides with
 * something on layer 9.
 */
using UnityEngine;

public class SoundOnProjectile : MonoBehaviour 
{
	void OnCollisionEnter(Collision collision)
	{
		// play sound
		if(collision.gameObject.layer == 9)
		{
			SoundManager.PlaySoundFX(gameObject);
		}
	}
}
