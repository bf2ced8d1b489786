// Stand-ins for the analytics, ad and store-review SDKs: each prints what it was asked.
using UnityEngine;

public class GALevel {
	public string Level;
}

public class GoogleAnalytics {
	public static GoogleAnalytics instance = new GoogleAnalytics();

	public void Add(GALevel level) { Debug.Log("GoogleAnalytics.Add: " + level.Level); }
	public void Dispatch() { Debug.Log("GoogleAnalytics.Dispatch"); }
}

public class AidController {
	public static AidController instance = new AidController();

	public void OnDemand() { Debug.Log("AidController.OnDemand: interstitial ad"); }
	public void OnExit() { Debug.Log("AidController.OnExit: exit dialog"); }
}

public class NendAdIcon {
	public static NendAdIcon Instance = new NendAdIcon();

	public void Show() { Debug.Log("NendAdIcon.Show"); }
	public void Hide() { Debug.Log("NendAdIcon.Hide"); }
}

// the store-review prompt, on the AskToReview object
public class AskToReview : MonoBehaviour {
	private void ShowDialog() { Debug.Log("AskToReview.ShowDialog"); }
}
