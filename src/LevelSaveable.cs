/*
 * Base for level objects stored in level JSON. GetSaveData writes the prefab name, position and
 * rotation; SetData reads them back. LoadLevelFromJSON calls SetData and then Startup; subclasses
 * add fields and call the base methods.
 */
using System.Collections;
using UnityEngine;

public class LevelSaveable : MonoBehaviour
{
	/// <summary>
	/// Empty hook, called only when LoadLevelFromJSON runs with startup true.
	/// </summary>
	public virtual void Startup()
	{
	}
	public virtual Hashtable GetSaveData()
	{
		var hashtable = new Hashtable();
		// Uses the object name, which LoadLevelFromJSON sets to the prefab name so the saved entry
		// can be loaded again.
		hashtable.Add("prefabname", gameObject.name);
		hashtable.Add("posx", transform.position.x);
		hashtable.Add("posy", transform.position.y);
		hashtable.Add("posz", transform.position.z);
		hashtable.Add("quatx", transform.rotation.x);
		hashtable.Add("quaty", transform.rotation.y);
		hashtable.Add("quatz", transform.rotation.z);
		hashtable.Add("quatw", transform.rotation.w);
		return hashtable;
	}
	public virtual void SetData(Hashtable h)
	{
		// Invariant-culture parsing of ToString accepts both numbers and numeric strings.
		var position = new Vector3(float.Parse(h["posx"].ToString(), System.Globalization.CultureInfo.InvariantCulture), float.Parse(h["posy"].ToString(), System.Globalization.CultureInfo.InvariantCulture), float.Parse(h["posz"].ToString(), System.Globalization.CultureInfo.InvariantCulture));
		transform.position = position;
		// The quaternion's raw components are restored directly, not Euler angles.
		var rotation = new Quaternion(float.Parse(h["quatx"].ToString(), System.Globalization.CultureInfo.InvariantCulture), float.Parse(h["quaty"].ToString(), System.Globalization.CultureInfo.InvariantCulture), float.Parse(h["quatz"].ToString(), System.Globalization.CultureInfo.InvariantCulture), float.Parse(h["quatw"].ToString(), System.Globalization.CultureInfo.InvariantCulture));
		transform.rotation = rotation;
	}
}
