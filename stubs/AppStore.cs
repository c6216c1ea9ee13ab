// Stand-in for the app store's billing service, which is not rebuilt: nothing can be paid here, so
// every product answers unpaid. Only a test's own call may add to paid.
using System.Collections.Generic;
using UnityEngine;

public static class AppStore {
	internal static readonly HashSet<string> paid = new HashSet<string> ();

	public static bool Buy (string product) { return Answer ("buy ", product); }
	public static bool Restore (string product) { return Answer ("restore ", product); }

	static bool Answer (string request, string product) {
		bool ok = paid.Contains (product);
		Debug.Log ("store: " + request + product + (ok ? ": paid" : ": not paid"));
		return ok;
	}
}
