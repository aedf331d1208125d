/*
 * Level-saveable platform that moves linearly between its start position and the position2 marker
 * whenever its separate trigger switches, and writes the marker position, trigger position and
 * move time into its level data and reads them back.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;

public class TriggerMovingPlatform : LevelSaveable
{
    public TriggerMovingPlatformTrig trigger;
    public Transform position2;
    
    /// <summary>
    /// Both endpoints are cached in Startup, so moving position2 later does not change the tween
    /// target until Startup runs again.
    /// </summary>
    private Vector3 pos1;
    private Vector3 pos2;

    public float timeFromTo=4;

	// Use this for initialization
	public override void Startup ()
    {
        pos1 = transform.position;
        pos2 = position2.position;

        // detach trigger from parent so it won't move with the trigger platform
        trigger.transform.parent = null;
	}

    /// <summary>
    /// Each call starts a new linear tween to one endpoint lasting timeFromTo seconds, 4 by
    /// default, whatever distance is left, so reversing halfway still takes the full time.
    /// </summary>
    public void TriggerHit(bool on)
    {
        if (on)
        {
            iTween.MoveTo(gameObject,
                          iTween.Hash("position", pos2,
                                      "time", timeFromTo,
                                      "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.MoveTo(gameObject,
                          iTween.Hash("position", pos1,
                                      "time", timeFromTo,
                                      "easetype", iTween.EaseType.linear));
        }
    }

    public override Hashtable GetSaveData()
    {
        Hashtable h=base.GetSaveData();

        // Each position is stored as separate x, y and z floats under the keys SetData reads back.
        h.Add("pos2x", position2.position.x);
        h.Add("pos2y", position2.position.y);
        h.Add("pos2z", position2.position.z);

        h.Add("trigx", trigger.transform.position.x);
        h.Add("trigy", trigger.transform.position.y);
        h.Add("trigz", trigger.transform.position.z);

        h.Add("moveTime", timeFromTo);

        return h;        
    }

    public override void SetData(Hashtable h)
    {
        base.SetData(h);

        // Each entry is turned to text and parsed with the invariant culture, so a decimal point
        // is read the same on any device locale; SetData expects every key GetSaveData writes.
        Vector3 posTo = new Vector3(float.Parse(h["pos2x"].ToString(), CultureInfo.InvariantCulture),
                                    float.Parse(h["pos2y"].ToString(), CultureInfo.InvariantCulture),
                                    float.Parse(h["pos2z"].ToString(), CultureInfo.InvariantCulture));

        position2.position = posTo;

        Vector3 trigPos = new Vector3(float.Parse(h["trigx"].ToString(), CultureInfo.InvariantCulture),
                                    float.Parse(h["trigy"].ToString(), CultureInfo.InvariantCulture),
                                    float.Parse(h["trigz"].ToString(), CultureInfo.InvariantCulture));

        trigger.transform.position = trigPos;

        timeFromTo =float.Parse(h["moveTime"].ToString(), CultureInfo.InvariantCulture);
    }
}
