/*
 * An explosive prop that detonates once, either when struck by a layer-9 object or when set off by
 * a nearby barrel. It spawns its effect, kills each Zombie or ZombieBat on layer 10 within radius,
 * and sets off other barrels in range. It then pushes every rigidbody in range, destroys the
 * striking projectile and finally destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Barrel : MonoBehaviour
{
	public GameObject explosion;
	
	public float radius = 3.5f;
	public float power = 1500;
	
	public bool drawExplosionRadius = true;
	
	bool exploded;
	
	void Start()
	{
		exploded = false;
		// Sleeping keeps the barrel still until something collides with it.
		rigidbody.Sleep();
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.layer == 9)
		{
			Projectile tempProjectile = collision.gameObject.GetComponent<Projectile>();
			// A layer-9 object without a Projectile passes null, which Explode accepts and simply
			// skips destroying.
			Explode(tempProjectile);
		}
	}
	
	public void Explode(Projectile projectile, float delayTime)
	{
		StartCoroutine(DoExplode(projectile, delayTime));
	}
	
	IEnumerator DoExplode(Projectile projectile, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		
		Explode(projectile);
	}
	
	void Explode(Projectile projectile)
	{
		// The flag makes every later call do nothing. This includes the chained call back on
		// itself, since its own collider lies inside the sphere.
		if(!exploded)
		{
			exploded = true;
			
			Vector3 explosionPos = transform.position;
			Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
			
			if(explosion)
			{
				Vector3 explosionPos2 = transform.position;
				explosionPos2.z = -0.2f;
				Instantiate(explosion, explosionPos2, Quaternion.identity);
			}
			
			//explode zombies first!
			foreach (Collider hit in colliders) {
				if (!hit)
					continue;
				
				if(hit.gameObject.layer == 10)
				{
					Zombie killZombie = hit.gameObject.GetComponent<Zombie>();
					if(killZombie)
					{
						killZombie.KillZombie(false, 0, Vector2.zero, killZombie.transform.position, false, false, false, true);
					}
					else
					{
						ZombieBat killZombieBat = hit.gameObject.GetComponent<ZombieBat>();
						if(killZombieBat)
						{
							killZombieBat.KillZombie(false, 0, Vector2.zero, killZombieBat.transform.position, false, false, false, true);
						}
					}
				}
				else
				{
					Barrel bar = hit.gameObject.GetComponent<Barrel>();
					if(bar)
					{
						// Chained barrels go off 0.25 seconds later through the DoExplode
						// coroutine, not within this call.
						bar.Explode(null, 0.25f);
					}
				}
			}
			
			foreach (Collider hit in colliders) {
				if (!hit)
					continue;
				
				if (hit.rigidbody)
					hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3.0f);
			}
			
			if(projectile)
			{
				projectile.DestroyMe();
			}
			
			Destroy(gameObject);
		}
	}
	
	void OnDrawGizmos()
	{
		if(drawExplosionRadius)
		{
			Gizmos.color = Color.yellow;
			
			Gizmos.DrawWireSphere(transform.position, radius);
		}
	}
}
