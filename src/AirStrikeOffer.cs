using System;
using UnityEngine;

public class AirStrikeOffer
{
	
	public const string offerKey = "_airoffer";
	public const string rechargeKey = "_airrecharge";

	protected ObfuscatedFile _file;
	protected string _name;

	public AirStrikeOffer( ObfuscatedFile file, string n, int max, int recharge, string dN)
	{
		_file = file;
		_name = n;	
		maxOffer	= max;
		rechargeRate = recharge;
		displayName = dN;
		
		// A fresh save starts full, with the recharge time set to now.
		offer = _file.GetInt(_name + offerKey, maxOffer);
		nextRecharge = _file.GetDateTime(_name + rechargeKey, DateTime.UtcNow);
	}
	
	/// <summary>
	/// Name used to display the offer.
	/// </summary>
	public string displayName { get; protected set; }
	
	/// <summary>
	/// Available offers.
	/// </summary>
	public int offer { get; protected set; }

	/// <summary>
	/// Maximum amount of offers allowed.
	/// </summary>
	public int maxOffer { get; protected set; }
	
	/// <summary>
	/// Time in seconds it takes to recharge 1 offer.
	/// </summary>
	public int rechargeRate { get; protected set; }

	/// <summary>
	/// The next datetime at which the offer will be recharged.
	/// </summary>
	public DateTime nextRecharge { get; protected set; }
	
	/// <summary>
	/// Countdown timer to show how long until offer recharge.
	/// </summary>
	public TimeSpan rechargeTimer {
		// Goes negative once the recharge time has passed and before Update runs.
		get {return nextRecharge - DateTime.UtcNow;}
	}

	/// <summary>
	/// Refills the offer to its max value.
	/// </summary>
	public bool Refill()
	{
		// Leaves nextRecharge as it is; only the count changes.
		offer = maxOffer;
		return true;
	}

	/// <summary>
	/// Save this instance to a local file.
	/// </summary>
	public void Save()
	{
		_file.SetInt(_name + offerKey, offer);
		_file.SetDateTime(_name + rechargeKey, nextRecharge);
	}
	
	/// <summary>
	/// Update the value of the offer
	/// </summary>
	public void Update ()
	{
		// When full, the timer is not advanced, so it is restarted by Use.
		if (offer >= maxOffer) {
			return;
		}
		
		// Catches up on every interval missed while away; for example 2.5 hours at 3600 s adds two
		// offers, stopping at max.
		while (DateTime.UtcNow > nextRecharge) {
			offer++;
			nextRecharge = nextRecharge.AddSeconds(rechargeRate);
			if (offer >= maxOffer) {
				break;
			}
		}
	}
	
	/// <summary>
	/// Uses a single offer.
	/// </summary>
	public bool Use ()
	{
		// no offer left
		if (offer <= 0) {
			return false;
		}
		
		// The timer starts only when leaving full, so a partial countdown is never reset.
		if (offer == maxOffer) {
			nextRecharge = DateTime.UtcNow.AddSeconds(rechargeRate);
		}
		
		offer--;
		return true;
	}
	
	/// <summary>
	/// Add a single offer.
	/// </summary>
	public bool Give()
	{		
		// maxed
		if (offer >= maxOffer) {
			return false;
		}
		
		offer++;
		return true;
	}

}
