/*
 * Cannon ball variant that survives five counted collisions and is held at 12 units per second
 * instead of the base 25.
 */
using UnityEngine;

public class ProjectileCannonBall : Projectile
{
	void Start()
	{
		collideCount = 0;
		thisTransform = transform;
		thisRigidbody = rigidbody;
		
		maxCollideCount = 5;
        projectileSpeed = 12.0f;
	}
}
