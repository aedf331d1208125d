/*
 * Caches the sound-effect and music switches in static fields with three states: unknown, on and
 * off. These are filled lazily from PlayerPrefs on first read. Setters write both PlayerPrefs and
 * the cache, so later reads skip storage. Play helpers only start an object's AudioSource when the
 * matching switch is on, while the stop helpers ignore the switch.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	private const int UNKNOWN 	= 0;
	private const int SOUND_ON	= 1;
	private const int SOUND_OFF	= 2;
	
	public static SoundManager 	instance;
	static string PREF_SOUND_EFFECTS 	= "psndfx";
	static string PREF_MUSIC 			= "pmusic";
	static int soundfxValue;
	static int musicValue;
	
	void Awake()
	{
		// Only the first instance resets the caches; later instances leave them alone.
		if(!instance)
		{
			instance = this;
			soundfxValue = UNKNOWN;
			musicValue = UNKNOWN;
		}
	}
	
	public static void PlaySoundFX(GameObject obj)
	{
		if(obj.audio && SoundFX())
		{
			obj.audio.Play();
		}
	}
	
	public static void StopSoundFX(GameObject obj)
	{
		if(obj.audio)
		{
			obj.audio.Stop ();
		}
	}
	
	public static bool SoundFX()
	{
		bool temp = true;

		// With no saved key, effects count as on but the cache stays unknown, so PlayerPrefs is
		// checked again on every call until SetSoundFX runs.
		if(soundfxValue == UNKNOWN)
		{
			if(PlayerPrefs.HasKey (PREF_SOUND_EFFECTS))
			{
				// Only a stored 1 means on; any other stored value means off.
				temp = (PlayerPrefs.GetInt(PREF_SOUND_EFFECTS)) == 1 ? true : false;
				if(temp)
				{
					soundfxValue = SOUND_ON;
				}
				else
				{
					soundfxValue = SOUND_OFF;
				}
			}
		}
		else if(soundfxValue == SOUND_ON)
		{
			temp = true;
		}
		else
		{
			temp = false;
		}

		return temp;
	}
	
	public static void SetSoundFX(bool on)
	{
		PlayerPrefs.SetInt (PREF_SOUND_EFFECTS, on ? 1 : 0);

		if(on)
		{
			soundfxValue = SOUND_ON;
		}
		else
		{
			soundfxValue = SOUND_OFF;
		}
	}
	
	public static void PlayMusic(GameObject obj)
	{
		if(obj.audio && GetMusic())
		{
			obj.audio.Play ();
		}
	}
	
	public static void StopMusic(GameObject obj)
	{
		if(obj.audio)
		{
			obj.audio.Stop ();
		}
	}
	
	public static bool GetMusic()
	{
		bool temp = true;

		if(musicValue == UNKNOWN)
		{
			if(PlayerPrefs.HasKey (PREF_MUSIC))
			{
				temp = (PlayerPrefs.GetInt(PREF_MUSIC)) == 1 ? true : false;
			}

			// Unlike SoundFX, music caches its result even when no key exists, so the default of
			// on is kept after the first read.
			if(temp)
			{
				musicValue = SOUND_ON;
			}
			else
			{
				musicValue = SOUND_OFF;
			}
		}
		else if(musicValue == SOUND_ON)
		{
			temp = true;
		}
		else
		{
			temp = false;
		}

		return temp;
	}
	
	public static void SetMusic(bool on)
	{
		PlayerPrefs.SetInt (PREF_MUSIC, on ? 1 : 0);

		if(on)
		{
			musicValue = SOUND_ON;
		}
		else
		{
			musicValue = SOUND_OFF;
		}
	}
}
