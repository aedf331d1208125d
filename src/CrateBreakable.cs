/*
 * Breaks on any layer-9 hit, spawning particles if a prefab is set and then removing itself.
 */
using UnityEngine;

public class CrateBreakable : MonoBehaviour
{
	public GameObject breakParticlePrefab;
	
	void Start()
	{
		rigidbody.Sleep();
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.layer == 9)
		{
			if(breakParticlePrefab)
			{
				Instantiate(breakParticlePrefab, transform.position, Quaternion.identity);
			}
			
			Projectile tempProjectile = collision.gameObject.GetComponent<Projectile>();
			// Cannonball projectiles are not destroyed and keep going after breaking the crate.
			if(tempProjectile && tempProjectile.GetComponent<ProjectileCannonBall>() == null)
			{
				tempProjectile.DestroyMe();
			}
			
			Destroy(gameObject);
		}
	}
}
