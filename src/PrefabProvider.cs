using UnityEngine;

public class PrefabProvider : MonoBehaviour {
	public static PrefabProvider Instance;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// parentTag is a Unity tag; the prefab is looked up by name in DCResourceProvider.
	/// </summary>
	public GameObject InstancePrefab (string name, object arg, string parentTag) {
		return DCResourceProvider.InstancePrefab(name, arg, parentTag);
	}
}
