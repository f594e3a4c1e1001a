// Stand-in for the Tapjoy offer-wall SDK (TapjoyUnity.Tapjoy) and its manager (TapjoyManager); a plain stand-in, no network: the host calls Connect().
using UnityEngine;

namespace TapjoyUnity {
	public class Tapjoy {
		public delegate void OnConnectSuccessHandler ();
		public static event OnConnectSuccessHandler OnConnectSuccess;
		static Tapjoy () { Host.OnReset += () => OnConnectSuccess = null; }
		internal static void ConnectSucceeded () { OnConnectSuccess?.Invoke(); }
	}
}

public class TapjoyManager {
	static TapjoyManager i;
	static TapjoyManager () { Host.OnReset += () => i = null; }
	public static TapjoyManager Instance { get { return i ?? (i = new TapjoyManager()); } }
	public bool isConnected;
	public int offerwallShown;
	public void Connect () { isConnected = true; TapjoyUnity.Tapjoy.ConnectSucceeded(); }
	public void GotoTapjoy () { offerwallShown++; }
}
