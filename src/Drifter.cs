/*
 * When the object starts, gives its Rigidbody a random planar velocity and a random spin about z.
 * Each value lies within plus or minus half its range, so a range of 10 gives x and y between -5
 * and 5.
 */
using UnityEngine;

public class Drifter : MonoBehaviour 
{
	public float initVelocityRange = 10.0f;
	public float initAngularVelocityRange = 5.0f;

	// Use this for initialization
	void Start () 
	{
		rigidbody.velocity = new Vector3(Random.Range(-initVelocityRange*0.5f, initVelocityRange*0.5f), 
		                                 Random.Range(-initVelocityRange*0.5f, initVelocityRange*0.5f), 0);
		rigidbody.angularVelocity = new Vector3(0, 0, Random.Range(-initAngularVelocityRange*0.5f, 
		                                                           initAngularVelocityRange*0.5f));
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
