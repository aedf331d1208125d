/*
 * Spawns a visual bomb run and then kills the enemies on screen. Awake loads the bomb prefab,
 * choosing the small-screen variant when needed, and DoAirStrike places ten bombs at random points
 * between point1 and point2 before starting KillZombies, which kills every Zombie, ZombieBat and
 * ZombieWalk present one at a time.
 */
using UnityEngine;
using System.Collections;

public class AirStrike : MonoBehaviour 
{
	private int numberBombs = 10;
	
	public Transform point1;
	public Transform point2;

	private Object bomb;
	private static AirStrike instance;

	void Awake()
	{
		// Only the first AirStrike becomes the static instance, and DoAirStrike always uses that
		// instance's points and prefab.
		if(!instance)
		{
			instance = this;
		}
		
		string airStrikeBomb = "Bomb";
		
		if(Level.isSmallScreen)
		{
			airStrikeBomb = "_small/Bomb";
		}
		
		bomb = Resources.Load(airStrikeBomb);
	}

	public static void DoAirStrike()
	{
		for(int i=0;i<instance.numberBombs;i++)
		{
			// Random.value lies in [0,1], so each bomb lands at a random point on the segment; 0.5
			// gives its midpoint.
			Vector3 position = Vector3.Lerp(instance.point1.position, instance.point2.position, Random.value);
			GameObject go = (GameObject)Instantiate(instance.bomb);
			AirStrikeBomb airStrikeBomb = go.GetComponent<AirStrikeBomb>();
			go.transform.position = position;
			// The first bomb explodes after 0.6 s and the others after 0.4 to 2.5 s, so the blasts
			// are staggered.
			airStrikeBomb.Init(i == 0?0.6f:Random.Range(0.4f,2.5f));
			// Only bombs 0 to 3 play a sound, which keeps the run from stacking ten sounds.
			if(i < 4)
			{
				airStrikeBomb.PlaySound();
			}
		}
		
		// Starting by name needs the coroutine to stay public and keep the name KillZombies.
		instance.StartCoroutine("KillZombies");
	}

	public IEnumerator KillZombies()
	{
		yield return new WaitForSeconds(1.0f);
		// The search runs after the one-second wait and finds only enemies present then; each kill
		// is followed by a 0.05 to 0.1 s pause, and Random.Range(5,20f) uses the float overload.
		Zombie[] zombies = FindObjectsOfType(typeof(Zombie)) as Zombie[]; 
		foreach(Zombie z in zombies)
		{
			z.KillZombie(true, Random.Range(5,20f), Vector2.up, z.transform.position);
			yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
		}
		ZombieBat[] zombieBats = FindObjectsOfType(typeof(ZombieBat)) as ZombieBat[]; 
		foreach(ZombieBat z in zombieBats)
		{
			z.KillZombie(true, Random.Range(5,20f), Vector2.up, z.transform.position);
			yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
		}
		ZombieWalk[] zombieWalks = FindObjectsOfType(typeof(ZombieWalk)) as ZombieWalk[]; 
		foreach(ZombieWalk z in zombieWalks)
		{
			z.KillZombie(true, null, Random.Range(5,20f), Vector2.up, z.transform.position);
			yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
		}
	}
}
