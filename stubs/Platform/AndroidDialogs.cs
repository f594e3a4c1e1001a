// Stand-in for the Android native plugin's popups (AndroidDialog, AndroidMessage); a plain stand-in: the host reads AndroidDialog.last and answers it.
using System;

public enum AndroidDialogResult { YES, NO }

public class AndroidDialog {
	public static AndroidDialog last;
	static AndroidDialog () { UnityEngine.Host.OnReset += () => last = null; }
	public string title, message;
	public event Action<AndroidDialogResult> ActionComplete;
	public static AndroidDialog Create (string title, string message) { return last = new AndroidDialog { title = title, message = message }; }
	public void Answer (AndroidDialogResult r) { ActionComplete?.Invoke(r); }
}

public class AndroidMessage {
	public static AndroidMessage last;
	static AndroidMessage () { UnityEngine.Host.OnReset += () => last = null; }
	public string title, message;
	public static AndroidMessage Create (string title, string message) { return last = new AndroidMessage { title = title, message = message }; }
}
