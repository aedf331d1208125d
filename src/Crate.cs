/*
 * Destroys any projectile that hits it on layer 9; the crate itself stays in place.
 */
using UnityEngine;

public class Crate : MonoBehaviour
{
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.layer == 9)
		{
			Projectile tempProjectile = collision.gameObject.GetComponent<Projectile>();
			if(tempProjectile)
			{
				tempProjectile.DestroyMe();
			}
		}
	}
}
