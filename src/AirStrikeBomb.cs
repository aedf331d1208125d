/*
 * A bomb that slides along its local x axis at a random speed and, once the delay given to Init
 * runs out, spawns explosion and shrapnel prefabs at its position and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class AirStrikeBomb : MonoBehaviour 
{
	public GameObject explosion;
	public GameObject shrapnal;
	
	private Vector3 moveDir = new Vector3(1f, 0f, 0f);
    private float moveSpeed = 10f;
	private float explosionTime = 2.0f;

	/// <summary>
	/// Explode is only scheduled here, so a bomb that never gets Init keeps moving and never
	/// explodes.
	/// </summary>
	public void Init(float time)
	{
		moveSpeed = Random.Range(10f,15f);
		explosionTime = time;
		Invoke("Explode", explosionTime);
	}

	// Update is called once per frame
	void Update () 
	{
		transform.Translate(moveDir * Time.deltaTime * moveSpeed);
	}

	public void PlaySound()
	{
		// A random delay of 0 to 0.8 s spreads out the sounds of several bombs.
		StartCoroutine(PlaySound(Random.Range(0.0f,0.8f)));
	}

	public IEnumerator PlaySound(float delay)
	{
		yield return new WaitForSeconds(delay);
		SoundManager.PlaySoundFX(gameObject);
	}

	void Explode ()
	{
		Instantiate(explosion, transform.position, Quaternion.identity);
		Instantiate(shrapnal, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
