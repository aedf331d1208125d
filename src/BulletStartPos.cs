/*
 * The first instance to awake is kept in the static instance field.
 */
using UnityEngine;

public class BulletStartPos : MonoBehaviour {

	public static BulletStartPos instance;
	
	void Awake()
	{
		if(!instance)
		{
			instance = this;
		}
	}
}
