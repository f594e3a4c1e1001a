using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Registry of the scene's named objects (filled in the inspector). It remembers the order of the
/// screens it started, and the back key sends "BackEvent" to the newest one still active that has a
/// BackEvent handler (scene objects such as "equipShopObj" start beside their screen and have none).
/// </summary>
public class GameObjectProvider : MonoBehaviour {
	public static GameObjectProvider Instance;

	public List<GameObject> objects = new List<GameObject>();

	List<GameObject> started = new List<GameObject>();

	void Awake () {
		Instance = this;
	}

	public GameObject GetObject (string name) {
		return objects.Find(o => o != null && o.name == name);
	}

	public PlayMakerFSM GetFSM (string name) {
		GameObject obj = GetObject(name);
		return obj == null ? null : obj.GetComponent<PlayMakerFSM>();
	}

	public void StartupObject (string name, object arg = null) {
		GameObject obj = GetObject(name);
		if (obj == null) {
			DCLog.Log("no object " + name);
			return;
		}
		started.Remove(obj);
		started.Add(obj);
		obj.SetActive(true);
		DCObject dco = obj.GetComponent<DCObject>();
		if (dco != null)
			dco.Startup(arg);
	}

	public void QuitObject (string name) {
		QuitObject(GetObject(name));
	}

	public void QuitObject (GameObject obj) {
		if (obj == null)
			return;
		DCObject dco = obj.GetComponent<DCObject>();
		if (dco != null)
			dco.Quit();
		else
			obj.SetActive(false);
	}

	public void KillObject (GameObject obj) {
		if (obj == null)
			return;
		DCObject dco = obj.GetComponent<DCObject>();
		if (dco != null)
			dco.Kill();
		else
			Destroy(obj);
	}

	void Update () {
		if (!Input.GetKeyDown(KeyCode.Escape))
			return;
		started.RemoveAll(o => o == null);
		for (int i = started.Count - 1; i >= 0; i--) {
			GameObject obj = started[i];
			if (obj.activeInHierarchy && HasBackEvent(obj)) {
				obj.SendMessage("BackEvent", SendMessageOptions.DontRequireReceiver);
				return;
			}
		}
	}

	static bool HasBackEvent (GameObject obj) {
		foreach (MonoBehaviour m in obj.GetComponents<MonoBehaviour>())
			if (m.GetType().GetMethod("BackEvent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
				return true;
		return false;
	}
}
