/*
 * Fires a spread: once the launched shot has velocity, it spawns two more projectiles at its
 * position, aimed 12.5 degrees to each side of its heading, and pushes them with the same force
 * ProjectileManager uses. The two extra shots go into the live list, so the manager waits for them
 * too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectileBuck : Projectile 
{
	public Projectile projectilePrefab;
	private Projectile p1;
	private Projectile p2;

	private Vector3 dir1;
	private Vector3 dir2;

	void Start()
	{
		collideCount = 0;
		thisTransform = transform;
		thisRigidbody = rigidbody;

		StartCoroutine(DoFire());
	}

	IEnumerator DoFire()
	{
		// The launch force only shows up as velocity after a physics step, so the heading can't be
		// read until then.
		while(rigidbody.velocity == Vector3.zero)
		{
			yield return 0;
		}

		p1 = (Projectile)Instantiate(projectilePrefab, transform.position, Quaternion.identity);
		ProjectileManager.liveProjectiles.Add(p1);

		dir1 = rigidbody.velocity.normalized;
		// The rotation is about the z axis, so the spread stays in the play plane.
		dir1 = Quaternion.AngleAxis(12.5f, Vector3.forward) * dir1;

		p2 = (Projectile)Instantiate(projectilePrefab, transform.position, Quaternion.identity);
		ProjectileManager.liveProjectiles.Add(p2);
		
		dir2 = rigidbody.velocity.normalized;
		dir2 = Quaternion.AngleAxis(-12.5f, Vector3.forward) * dir2;

		p1.rigidbody.AddForce(dir1 * ProjectileManager.projectileSpeed);
		p2.rigidbody.AddForce(dir2 * ProjectileManager.projectileSpeed);
	}
}
