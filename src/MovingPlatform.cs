/*
 * Moves a level object back and forth between its start and a target transform at constant speed
 * with an iTween ping-pong loop, and adds the target position and travel time to the level save
 * data. Startup reads the target when it runs, so SetData must restore it first for the loaded
 * values to apply.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class MovingPlatform : LevelSaveable {
	public Transform position2;
	private Vector3 pos2;
	//seconds to move from position 1 to position 2
	public float timeFromTo = 4.0f;
	
	public override void Startup(){
		//get the target location
		pos2 = position2.position;
		//time to move from one position to the other is timeFromTo.
		iTween.MoveTo(gameObject, iTween.Hash("position", pos2, "time", timeFromTo, 
			"looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
		
	}
	
	public override Hashtable GetSaveData(){
		Hashtable h = base.GetSaveData();
		
		h.Add("pos2x", position2.position. x);
		h.Add("pos2y", position2.position. y);
		h.Add("pos2z", position2.position. z);

		h.Add("moveTime", timeFromTo);
		return h;
	}
	
	public override void SetData(Hashtable h){
		base.SetData(h);
		// Each key must be present; a missing one gives null, and ToString then throws.
		Vector3 newPosition = new Vector3(
		    float.Parse(h["pos2x"].ToString(), CultureInfo.InvariantCulture),
		    float.Parse(h["pos2y"].ToString(), CultureInfo.InvariantCulture),
		    float.Parse(h["pos2z"].ToString(), CultureInfo.InvariantCulture)
			);	
		position2.position = newPosition;
		timeFromTo = float.Parse(h["moveTime"].ToString(), CultureInfo.InvariantCulture);
	}
	
	
}
