// Stand-in for the MoPub ad SDK, which is not rebuilt and serves no ads here: it keeps the consent
// status, and says on a line what a phone would show.
using UnityEngine;

public static class MoPubAndroid {
	public static class Consent {
		public enum Status { Unknown, Denied, Consented }
	}

	public static Consent.Status CurrentConsentStatus;

	// The dialog can't be shown here, so it is taken as accepted.
	public static void ShowConsentDialog () {
		Debug.Log ("consent dialog (not shown here): accepted");
		CurrentConsentStatus = Consent.Status.Consented;
	}

	public static void RevokeConsent () {
		CurrentConsentStatus = Consent.Status.Denied;
	}

	public static void RequestBanner (string adUnitId) {
		Debug.Log ("banner requested for " + adUnitId + " (no ads served here)");
	}

	public static void ShowBanner (string adUnitId, bool show) {
		Debug.Log ("banner shown for " + adUnitId + " (no ads served here)");
	}
}
