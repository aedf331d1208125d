using UnityEngine;

/// <summary>
/// A walking zombie (layer 14); its kill also takes the collider that was hit.
/// </summary>
public class ZombieWalk : Zombie
{
	public bool KillZombie(bool fromAirStrike, Collider hit, float forceMag, Vector3 forceDir, Vector3 explosionPos, bool headShot = false, bool projectileKill = false, bool explosion = false)
	{
		return base.KillZombie(fromAirStrike, forceMag, forceDir, explosionPos, headShot, projectileKill, false, explosion);
	}
}
