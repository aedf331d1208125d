/*
 * Base projectile that holds a constant speed every frame, turns to face its motion in the XY
 * plane, spawns a bounce effect on most hits and destroys itself after enough counted collisions.
 * Subclasses set different limits in their own Start. DestroyMe also removes the projectile from
 * ProjectileManager's live list, which the manager uses to tell whether shots are still in flight.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	protected int maxCollideCount = 10;
	public float projectileSpeed = 25.0f;
	protected int 	collideCount; 
	public GameObject 	bouncePrefab;
	
	protected Transform thisTransform;
	protected Rigidbody thisRigidbody;

	public GameObject tail;

	/// <summary>
	/// Collisions within 0.005 seconds of the last counted one are not counted, so touching several
	/// colliders in a single contact counts as one bounce.
	/// </summary>
	protected float collisionRate = 0.005f;
	protected float nextCollisionTime;
	
	protected Vector3 vel = Vector3.zero;
	protected Vector3 newVel;

	void Start()
	{
		collideCount = 0;
		thisTransform = transform;
		thisRigidbody = rigidbody;
	}

	public void PlayFireSound()
	{
		SoundManager.PlaySoundFX(gameObject);
	}

    void OnCollisionEnter(Collision collision)
    {
        // play sound
        if (collision.gameObject.layer != 8)
        {
            Instantiate(bouncePrefab, transform.position, Quaternion.identity);
        }

		if(Time.time > nextCollisionTime)
		{
			nextCollisionTime = Time.time + collisionRate;
			collideCount++;
		}

		// With the default limit of 10, the tenth counted collision destroys the projectile.
		if(collideCount >= maxCollideCount)
		{
			DestroyMe();
		}
    }

	public void DestroyMe()
	{
		// get rid of the tail
		if(tail)
		{	
			// Unparenting the tail keeps it alive when the projectile is destroyed.
			tail.transform.parent = null;
		}

		ProjectileManager.RemoveLiveProjectile(this);
		Destroy(gameObject);
	}

	void LateUpdate()
	{
		// set the velovity
		newVel = vel = thisRigidbody.velocity;
		// Keeps the direction but resets the speed to projectileSpeed each frame, so gravity and
		// bounces turn the projectile without slowing it.
		thisRigidbody.velocity = newVel.normalized * projectileSpeed;
		
		// orientate the projectile
		vel.z = 0.0f;
		// z was zeroed first so the projectile only turns within the play plane.
		thisTransform.LookAt(transform.position + vel);
	}
}
