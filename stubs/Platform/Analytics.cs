// Stand-in for the Google analytics service wrapper (GPAnalyticsManager); a plain stand-in, no network: it logs and records events.
using System.Collections.Generic;
using UnityEngine;

public class GPAnalyticsManager {
	static GPAnalyticsManager i;
	static GPAnalyticsManager () { Host.OnReset += () => i = null; }
	public static GPAnalyticsManager Instance { get { return i ?? (i = new GPAnalyticsManager()); } }
	public List<string> events = new List<string>();
	public void SendEvent (string category, string action, string label) {
		Debug.Log("Analytics: " + category + "/" + action + "/" + label);
		events.Add(category + "/" + action + "/" + label);
	}
}
