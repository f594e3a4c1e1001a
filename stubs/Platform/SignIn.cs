// Stand-in for the Google Play sign-in services (Android native plugin's SA_Singleton, GooglePlayConnection, GooglePlayManager) and the game's sign-in wrappers (GPLoginHandler, SocialManager); a plain stand-in, no network: connecting at once, connected on the next frame.
using System;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T i;
	static SA_Singleton () { Host.OnReset += () => i = null; }
	public static T instance {
		get {
			if (i == null) i = FindObjectOfType<T>();
			if (i == null) { i = new GameObject(typeof(T).Name).AddComponent<T>(); DontDestroyOnLoad(i.gameObject); }
			return i;
		}
	}
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	public static GPConnectionState state;
	static GooglePlayConnection () { Host.OnReset += () => state = GPConnectionState.STATE_DISCONNECTED; }

	public void disconnect () { state = GPConnectionState.STATE_DISCONNECTED; }

	/// <summary>
	/// Always reports success on the next frame and never fails or shows a sign-in screen, unlike
	/// the real Google Play sign-in, which can be cancelled or fail.
	/// </summary>
	internal static void Connect (Action<bool> cb) {
		state = GPConnectionState.STATE_CONNECTING;
		Host.NextFrame(() => { state = GPConnectionState.STATE_CONNECTED; cb?.Invoke(true); });
	}
}

public class GooglePlayerTemplate {
	/// <summary>
	/// A fixed name whether or not anyone is signed in; the real GooglePlayManager reports the
	/// signed-in account's player.
	/// </summary>
	public string name = "Player";
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public GooglePlayerTemplate player = new GooglePlayerTemplate();
}

public class GPLoginHandler {
	Action<bool> cb;
	public static GPLoginHandler NewGPLoginHandler (Action<bool> onResult) { return new GPLoginHandler { cb = onResult }; }
	public void Login () { GooglePlayConnection.Connect(cb); }
}

public class SocialManager {
	static SocialManager i;
	static SocialManager () { Host.OnReset += () => i = null; }
	public static SocialManager Instance { get { return i ?? (i = new SocialManager()); } }
	public int achievementLoads;
	public void SignToSocialAction (Action<bool> onResult) { GooglePlayConnection.Connect(onResult); }
	public void LoadAchievement () { achievementLoads++; }
}
