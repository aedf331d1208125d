using System;
using UnityEngine;

/// <summary>
/// Same refill rules as AirStrikeOffer, under "_energy" and "_recharge" keys.
/// </summary>
public class EnergySystem
{
	public const string energyKey = "_energy";
	public const string rechargeKey = "_recharge";

	protected ObfuscatedFile _file;
	protected string _name;

	public EnergySystem( ObfuscatedFile file, string n, int max, int recharge, string dN)
	{
		_file = file;
		_name = n;	
		maxEnergy	= max;
		rechargeRate = recharge;
		displayName = dN;
		
		// A fresh save starts at max energy with the recharge time set to now.
		energy = _file.GetInt(_name + energyKey, maxEnergy);
		nextRecharge = _file.GetDateTime(_name + rechargeKey, DateTime.UtcNow);
	}
	
	/// <summary>
	/// Name used to display energy.
	/// </summary>
	public string displayName { get; protected set; }
	
	/// <summary>
	/// Energy.
	/// </summary>
	public int energy { get; protected set; }

	/// <summary>
	/// Maximum amount of energy allowed.
	/// </summary>
	public int maxEnergy { get; protected set; }
	
	/// <summary>
	/// Time in seconds it takes to recharge 1 energy.
	/// </summary>
	public int rechargeRate { get; protected set; }

	/// <summary>
	/// The next datetime at which energy will be recharged.
	/// </summary>
	public DateTime nextRecharge { get; protected set; }
	
	/// <summary>
	/// Countdown timer to show how long until energy recharge.
	/// </summary>
	public TimeSpan rechargeTimer {
		get {return nextRecharge - DateTime.UtcNow;}
	}
	
	/// <summary>
	/// If energy is at max
	/// </summary>
	public bool energyFull {
		get {return energy >= maxEnergy;}
	}
	
	/// <summary>
	/// If energy reached 0
	/// </summary>
	public bool energyEmpty {
		get {return energy <= 0;}
	}

	/// <summary>
	/// Refills the energy to its max value.
	/// </summary>
	public bool Refill()
	{
		// Does not touch nextRecharge.
		energy = maxEnergy;
		return true;
	}

	/// <summary>
	/// Save this instance to a local file.
	/// </summary>
	public void Save()
	{
		_file.SetInt(_name + energyKey, energy);
		_file.SetDateTime(_name + rechargeKey, nextRecharge);
	}
	
	/// <summary>
	/// Update the value of energy
	/// </summary>
	public void Update ()
	{
		// When full, the timer stays still; Use restarts it.
		if (energy >= maxEnergy) {
			return;
		}
		
		// Adds one per elapsed interval; 8 max at 900 s means 2 hours after empty all 8 are back,
		// with the loop ending at max.
		while (DateTime.UtcNow > nextRecharge) {
			energy++;
			nextRecharge = nextRecharge.AddSeconds(rechargeRate);
			if (energy >= maxEnergy) {
				break;
			}
		}
	}
	
	/// <summary>
	/// Uses a single energy.
	/// </summary>
	public bool Use ()
	{
		// no energy left
		if (energy <= 0) {
			return false;
		}
		
		// The timer starts only when dropping from full, so an ongoing countdown keeps its place.
		if (energy == maxEnergy) {
			nextRecharge = DateTime.UtcNow.AddSeconds(rechargeRate);
		}
		
		energy--;
		return true;
	}
	
	/// <summary>
	/// Add a single energy.
	/// </summary>
	public bool Give()
	{		
		// maxed
		if (energy >= maxEnergy) {
			return false;
		}
		
		energy++;
		return true;
	}
	
	/// <summary>
	/// Same as Refill but without the return value.
	/// </summary>
	public void Cheat()
	{
		energy = maxEnergy;
	}
}
