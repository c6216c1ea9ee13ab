using UnityEngine;

/// <summary>
/// Buys and restores the products from the store. Index 0 removes ads for good.
/// </summary>
public class InAppController {

	public static readonly InAppController Instance = new InAppController ();

	readonly string[] products = { "remove_ads" };

	public static bool AdsRemoved {
		get { return PlayerPrefs.GetInt ("RemoveAds", 0) == 1; }
	}

	public void BuyInAppProduct (int index) {
		if (AppStore.Buy (products[index]))
			Grant (index);
	}

	public void RestorePurchases () {
		for (int i = 0; i < products.Length; i++)
			if (AppStore.Restore (products[i]))
				Grant (i);
	}

	void Grant (int index) {
		if (index == 0)
			PlayerPrefs.SetInt ("RemoveAds", 1);
	}
}
