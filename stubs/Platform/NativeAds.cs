// Stand-in for the native-ad service (AdManager, AdPlugin bridge); a plain stand-in, no network: it counts impressions and browser openings.
using UnityEngine;

public class AdManager {
	static AdManager i;
	static AdManager () { Host.OnReset += () => i = null; }
	public static AdManager Instance { get { return i ?? (i = new AdManager()); } }
	public bool isNativeAd;
}

public static class AdPlugin {
	public static int impressions, browserOpened;
	static AdPlugin () { Host.OnReset += () => impressions = browserOpened = 0; }
	public static void SendImpressInform () { impressions++; }
	public static void OpenBrowser () { browserOpened++; }
}
