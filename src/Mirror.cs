using UnityEngine;

public class Mirror : MonoBehaviour {
	public GameObject explosion;
	private bool exploded;
	public bool stopBulletOnBreak = true;
	
	/// <summary>
	/// Reset on start so each new mirror can break once.
	/// </summary>
	void Start(){
		exploded = false;
	}
	
	/// <summary>
	/// Only layer 9 projectiles break the mirror; laser projectiles pass through.
	/// </summary>
	void OnCollisionEnter (Collision collision) {
		if(collision.gameObject.layer == 9){
			ProjectileLaser proj = collision.gameObject.GetComponent<ProjectileLaser>();		
			if(proj == null){		  
				// This may be null, for example for a cannonball, and BreakMirror allows for that.
				Projectile otherProjectile = collision.gameObject.GetComponent<Projectile>();
				BreakMirror(otherProjectile);
			}
		}
	}
	
	
	//destroy the bullet and instantiate the break
	void BreakMirror(Projectile projectile){
		if(!exploded){ /// prevents from exploding twice
			exploded = true;
			if(explosion){
				Instantiate(explosion, transform.position, Quaternion.identity);
			}
			
			if(stopBulletOnBreak && projectile){ /// if hit by cannon ball, there will be no projectile object
				// Cannonballs keep flying through a broken mirror; other projectiles are removed.
				if(projectile.GetComponent<ProjectileCannonBall>() == null){ /// pass the bullet if it is a cannonball
					projectile.DestroyMe();
				} 
			}
			Destroy(gameObject);
		}
	}
}
