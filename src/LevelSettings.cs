/*
 * Holds a level's projectile list and copies it into the static ProjectileManager.projectiles. In
 * the editor, Awake copies the inspector list; SetData rebuilds both lists from saved names loaded
 * from Resources.
 */
using System.Collections;
using UnityEngine;

public class LevelSettings : MonoBehaviour
{
	public Projectile[] projectiles;
	private void Awake()
	{
		if (Application.isEditor)
		{
			ProjectileManager.projectiles = projectiles;
		}
	}
	public Hashtable GetSaveData()
	{
		var hashtable = new Hashtable();
		hashtable.Add("prefabname", gameObject.name);
		hashtable.Add("projCount", projectiles.Length);
		for (int i = 0; i < projectiles.Length; i++)
		{
			hashtable.Add("proj" + i, projectiles[i].gameObject.name);
		}
		return hashtable;
	}
	public void SetData(Hashtable h)
	{
		// The count sets the keys read. For example, a count of 3 reads proj0, proj1 and proj2.
		int count = int.Parse(h["projCount"].ToString());
		ProjectileManager.projectiles = new Projectile[count];
		projectiles = new Projectile[count];
		for (int i = 0; i < count; i++)
		{
			string prefabName = (string)h["proj" + i];
			// The named resource must carry a Projectile component. Otherwise that slot in both
			// lists holds null.
			var projectile = (Projectile)Resources.Load(prefabName, typeof(Projectile));
			ProjectileManager.projectiles[i] = projectile;
			projectiles[i] = projectile;
		}
	}
}
