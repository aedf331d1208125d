/*
 * Creates, once, a persistent object that owns the shared save file plus the energy and air strike
 * counters built on it. Each frame it lets both counters add any recharge that is due. On pause,
 * on quit or on an explicit Save, it writes both counters into the file and then writes the file
 * to disk.
 */
using UnityEngine;

public class SaveData : MonoBehaviour
{
    public const string saveFileName = "szdata";
	
	protected static ObfuscatedFile _saveFile;
	
	protected static SaveData _instance;
	
	/// <summary>
	/// Player energy system
	/// </summary>
	public static EnergySystem energy { get; protected set; }
    
	public static AirStrikeOffer airStrikeOffer { get; protected set; }

	public static bool initialized
    {
        get {
            return _instance != null;
        }
    }
	
	void Update () {
		if(energy != null) {
			energy.Update();
		} else {
			Debug.Log("NO ENERGY");
		}
		if(airStrikeOffer != null) {
			airStrikeOffer.Update();
		} else {
			Debug.Log("NO airstrike offer");
		}
    }
	
	void OnApplicationPause( bool paused )
    {
		if ( paused ) {
			energy.Save();
			airStrikeOffer.Save();
			// The counters must write into the file's dictionaries before the file itself is
			// written, or their latest values would not reach disk.
			_saveFile.Save();
		}
    }
	
	void OnApplicationQuit()
	{
		energy.Save();
		airStrikeOffer.Save();
		_saveFile.Save();
	}
	
	public static void Save()
	{
		energy.Save();
		airStrikeOffer.Save();
		_saveFile.Save();
	}
	
	public static void Initialize()
    {
        // Repeat calls return early, so only one object and one file are ever created.
        if(_instance != null) return;
        
        GameObject go = new GameObject("SaveData");
        _instance = go.AddComponent<SaveData>();
        DontDestroyOnLoad(go);
		
		_saveFile = new ObfuscatedFile(saveFileName);
		
		
		// non-sql energy recharge every 15 mins
		energy = new EnergySystem(_saveFile, "plays", 8, 900, "Plays");
		
		// airstrike - one every 1 hour
		airStrikeOffer = new AirStrikeOffer(_saveFile, "airoffer", 1, 3600, "Air AirStrike");

	}
	
	public static void StartLevel ()
    {
        if (_instance == null) {
			return;
        }
       	
		// use energy
		energy.Use();
	}
	
	public static void PassLevel (int level)
	{
		   if (_instance == null) {
			return;
        }
	}

}
