/*
 * Laser variant adds nothing to Projectile, so it keeps the base speed, collision limit and
 * behaviour.
 */
using UnityEngine;

public class ProjectileLaser : Projectile 
{
}
