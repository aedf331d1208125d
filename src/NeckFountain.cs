/*
 * Plays the attached particle system for three seconds per call to PlayParticleEffect, then stops
 * it.
 */
using UnityEngine;
using System.Collections;

public class NeckFountain : MonoBehaviour {
	private ParticleSystem ps;
	
	void Awake(){
		ps = gameObject.GetComponent<ParticleSystem>();
	}
	
	public void PlayParticleEffect(){
		StartCoroutine(DoPlay());
	}
	
	IEnumerator DoPlay(){
		ps.Play();
		yield return new WaitForSeconds(3.0f);
		ps.Stop();
	}
}
