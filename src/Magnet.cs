/*
 * Each physics step applies an explosion force from this object to every rigidbody on layer 9
 * (mask 512 is 1 << 9) within the radius; the negative default power pulls them inward.
 */
using UnityEngine;

public class Magnet : LevelSaveable {
	
	private Transform thisTransform;
	public  float radius = 6f;
	public float power = -5000;
	private int projectileLayer = 512; //Shift value of 1 layer 9.
	
	void Awake() {
		thisTransform = transform;
	}
	
	void FixedUpdate() {
		Collider[] hit = Physics.OverlapSphere(thisTransform.position, radius, projectileLayer);
		
		foreach (Collider hitc in hit) {
			
			if(!hitc) continue;
			
			if (hitc.rigidbody){
				hitc.rigidbody.AddExplosionForce(power, thisTransform.position, radius, 0F);
			}
		}
	}
}
