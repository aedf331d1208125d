using UnityEngine;

/// <summary>
/// Buys air strike packs through billing; a paid pack is added to the count.
/// </summary>
public class IAPController
{
	public static void MakePurchase(string productId)
	{
		Billing.Purchase(productId, delegate(bool paid)
		{
			if (paid)
			{
				StoreController.SetAirStrikeCount(StoreController.AirStrikeCount() + PackSize(productId));
				StoreController.UpdateStrikeCount();
			}
		});
	}

	private static int PackSize(string productId)
	{
		switch (productId)
		{
			case Prefs.IAP_5AIRSTRIKES: return 5;
			case Prefs.IAP_10AIRSTRIKES: return 10;
			case Prefs.IAP_50AIRSTRIKES: return 50;
			case Prefs.IAP_100AIRSTRIKES: return 100;
		}
		return 0;
	}
}
