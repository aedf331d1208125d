/*
 * Splitting projectile: on its first hit with anything not on layer 8, it spawns a bounce effect
 * and two split projectiles aimed 45 degrees to each side of its current heading, adds both to the
 * live list and destroys itself. The hit flag blocks a second split from further collisions in the
 * same frame, since Destroy only takes effect at the end of the frame.
 */
using UnityEngine;

public class ProjectileSplit : Projectile
{
	public Projectile splitProjectile;
	private bool hit;

    void OnCollisionEnter(Collision collision)
    {
        // play sound
        if (!hit && collision.gameObject.layer != 8)
        {
			hit = true;

            Instantiate(bouncePrefab, transform.position, Quaternion.identity);

            Projectile p1 = (Projectile)Instantiate(splitProjectile, transform.position, Quaternion.identity);
            ProjectileManager.liveProjectiles.Add(p1);

            Vector3 dir1 = rigidbody.velocity.normalized;
            dir1 = Quaternion.AngleAxis(45, Vector3.forward) * dir1;
            // Both children get the same launch force ProjectileManager uses for the first shot.
            p1.rigidbody.AddForce(dir1 * ProjectileManager.projectileSpeed);

            Projectile p2 = (Projectile)Instantiate(splitProjectile, transform.position, Quaternion.identity);
            ProjectileManager.liveProjectiles.Add(p2);

            Vector3 dir2 = rigidbody.velocity.normalized;
            dir2 = Quaternion.AngleAxis(-45, Vector3.forward) * dir2;
            p2.rigidbody.AddForce(dir2 * ProjectileManager.projectileSpeed);

            DestroyMe();
        }
    }
}
