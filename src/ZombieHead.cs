using UnityEngine;

/// <summary>
/// The head trigger of a zombie: a projectile entering it kills the zombie with a head shot.
/// </summary>
public class ZombieHead : MonoBehaviour
{
	void OnTriggerEnter(Collider c)
	{
		Zombie zombie = transform.parent.GetComponent<Zombie>();
		if (c.gameObject.layer == 9 && zombie && c.gameObject.rigidbody)
		{
			Rigidbody body = c.gameObject.rigidbody;
			zombie.KillZombie(false, body.velocity.magnitude, body.velocity.normalized, collider.ClosestPointOnBounds(c.transform.position), true, true);
		}
	}
}
