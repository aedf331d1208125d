/*
 * Grenade projectile that explodes instead of just vanishing, on touching a trigger on layer 10 or
 * 14 or on its third counted collision. The explosion kills zombie components within a radius of 3
 * and then pushes every rigidbody in that radius. Unlike the base class, its LateUpdate only turns
 * it to face its motion and never resets its speed, so gravity and bounces slow it freely.
 */
using UnityEngine;

public class ProjectileGrenade : Projectile
{
	public GameObject explosion;
	float radius = 3.0f;
	float power = 750.0f;

	void Start()
	{
		collideCount = 0;
		thisTransform = transform;
		thisRigidbody = rigidbody;
		
		maxCollideCount = 3;
	}

	void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.layer == 10 ||
          collision.gameObject.layer == 14)

		{
			// Explode must run before DestroyMe, because it reads this object's position.
			Explode();
			DestroyMe();
		}
	}

	void LateUpdate()
	{
		// set the velovity
		newVel = vel = thisRigidbody.velocity;
		
		// orientate the projectile
		vel.z = 0.0f;
		thisTransform.LookAt(transform.position + vel);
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

		if(collideCount >= maxCollideCount)
		{
			Explode();
			DestroyMe();
		}
    }

	void Explode()
	{
		Vector3 origin = transform.position;
		
		// Everything hit is gathered once, before any kill runs, so the kill pass and the force
		// pass work on the same set.
		Collider[] objects = Physics.OverlapSphere(origin, radius);

		if(explosion)
		{
			Instantiate(explosion, transform.position, Quaternion.identity);
		}

		foreach(Collider collider in objects)
		{
			// Unity objects destroyed since the overlap test compare as null, so they are skipped.
			if(!collider)
				continue;
			
			if(collider.gameObject.layer == 10)
			{
				Zombie zombie = collider.gameObject.GetComponent<Zombie>();
				if(zombie)
				{
					// Layer-10 zombies are taken apart before the kill; layer-14 walkers are
					// killed directly.
					zombie.DehingeBody(3);
					zombie.KillZombie(false, 0, Vector2.zero, zombie.transform.position, false, false, false, true);
				}
			}
			else if(collider.gameObject.layer == 14)
			{
				ZombieWalk zombie = collider.gameObject.GetComponent<ZombieWalk>();
				if(zombie)
				{
					zombie.KillZombie(false, collider, 0, Vector2.zero, zombie.transform.position, false, true, true);
				}
			}
		}

		// Forces are applied in a separate pass after every kill, so the push acts on bodies in
		// the state the kills leave them in.
		foreach(Collider collider in objects)
		{
			if(!collider)
				continue;
			
			if(collider.rigidbody)
			{
				// The small upward modifier lifts the push point slightly, which tilts the force
				// upward.
				collider.rigidbody.AddExplosionForce(power, origin, radius, 0.1f);
			}
		}
	}
}
