// Stand-in for the in-app billing service wrappers (BillingManager, PurchaseHandler); a plain stand-in, no network: answers unpaid (-1) unless a test sets answer.
using System;
using UnityEngine;

public static class BillingManager {
	public static bool isInited = true;
	static BillingManager () { Host.OnReset += () => isInited = true; }
}

public class PurchaseHandler {
	public static int answer = -1;
	static PurchaseHandler () { Host.OnReset += () => answer = -1; }
	public string productId;
	Action<int> cb;

	public static PurchaseHandler NewPurchaseHandler (string productId, Action<int> onResult) { return new PurchaseHandler { productId = productId, cb = onResult }; }
	public void PurchaseItem () { Reply(); }
	public void ConsumeItem () { Reply(); }
	void Reply () { int a = answer; Host.NextFrame(() => cb?.Invoke(a)); }
}
