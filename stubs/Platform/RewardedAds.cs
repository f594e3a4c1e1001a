// Stand-in for the rewarded-video ad services (RewardVideoControl wrapper, Unity Ads helper); a plain stand-in, no network: a shown video finishes on the next frame, or fails when fail is set.
using System;
using UnityEngine;

public struct AdAction {
	public event Action OnAction;
	public void doAction () { OnAction?.Invoke(); }
}

public static class RewardVideoControl {
	public static AdAction OnADFinished, OnADFailed;
	public static bool ready = true, fail;
	static RewardVideoControl () { Host.OnReset += () => { OnADFinished = OnADFailed = default; ready = true; fail = false; }; }
	public static bool IsReady () { return ready; }
	public static void ShowVideo () { bool f = fail; Host.NextFrame(() => { if (f) OnADFailed.doAction(); else OnADFinished.doAction(); }); }
}

public static class UnityAdsHelper {
	public static AdAction OnADFinished, OnADFailed;
	public static bool ready = true, fail;
	static UnityAdsHelper () { Host.OnReset += () => { OnADFinished = OnADFailed = default; ready = true; fail = false; }; }
	public static bool isReady (string zoneId) { return ready; }
	public static void ShowAd (string zoneId, bool pauseGameDuringAd) { bool f = fail; Host.NextFrame(() => { if (f) OnADFailed.doAction(); else OnADFinished.doAction(); }); }
}
