/*
 * Extends LevelSaveable to also save and restore the BoxCollider's size and center as six floats,
 * added on top of the base transform data. The object must have a BoxCollider, or the cast fails.
 */
using System.Collections;
using UnityEngine;

public class LevelBoxCollider : LevelSaveable
{
	public override Hashtable GetSaveData()
	{
		var boxCollider = (BoxCollider)collider;
		var saveData = base.GetSaveData();
		saveData.Add("boxSizex", boxCollider.size.x);
		saveData.Add("boxSizey", boxCollider.size.y);
		saveData.Add("boxSizez", boxCollider.size.z);
		saveData.Add("boxCenterx", boxCollider.center.x);
		saveData.Add("boxCentery", boxCollider.center.y);
		saveData.Add("boxCenterz", boxCollider.center.z);
		return saveData;
	}
	public override void SetData(Hashtable h)
	{
		var boxCollider = (BoxCollider)collider;
		// The base call restores position and rotation before the collider fields are set.
		base.SetData(h);
		// Values go through ToString and invariant-culture parsing, so numbers and numeric strings
		// both work and a decimal point parses the same under any device locale.
		var size = new Vector3(float.Parse(h["boxSizex"].ToString(), System.Globalization.CultureInfo.InvariantCulture), float.Parse(h["boxSizey"].ToString(), System.Globalization.CultureInfo.InvariantCulture), float.Parse(h["boxSizez"].ToString(), System.Globalization.CultureInfo.InvariantCulture));
		boxCollider.size = size;
		var center = new Vector3(float.Parse(h["boxCenterx"].ToString(), System.Globalization.CultureInfo.InvariantCulture), float.Parse(h["boxCentery"].ToString(), System.Globalization.CultureInfo.InvariantCulture), float.Parse(h["boxCenterz"].ToString(), System.Globalization.CultureInfo.InvariantCulture));
		boxCollider.center = center;
	}
}
