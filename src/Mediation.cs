using UnityEngine;

/// <summary>
/// Works the ad SDK: consent and the banner, which stays away once ads are removed.
/// </summary>
public class Mediation {

	public static readonly Mediation Instance = new Mediation ();

	const string bannerAdUnit = "BANNER_AD_UNIT_ID";

	public void LoadConsent () {
		if (MoPubAndroid.CurrentConsentStatus == MoPubAndroid.Consent.Status.Unknown)
			MoPubAndroid.ShowConsentDialog ();
	}

	public void RequestBanner () {
		if (!InAppController.AdsRemoved)
			MoPubAndroid.RequestBanner (bannerAdUnit);
	}

	public void ShowBanner () {
		if (!InAppController.AdsRemoved)
			MoPubAndroid.ShowBanner (bannerAdUnit, true);
	}

	public void RevokeConsent () {
		MoPubAndroid.RevokeConsent ();
	}
}
