using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Builds what a scene would hold: the kept game objects, and screens whose inspector fields are
// filled with child objects carrying the field's component, before the screen wakes.
public static class Scene {
	public static DataClass data;
	public static GameObjectProvider gop;
	public static PlayMakerFSM story, title;
	public static ToasterMessage toast;

	public static GameData game { get { return data.gameData; } }
	public static UserData user { get { return data.userData; } }

	// A fresh world: the data, the screen registry, the "storyboard" and title state machines, the toaster.
	// A restart keeps the save folder, so the data and settings load from what was saved.
	public static void New (bool restart = false) {
		string folder = Host.persistentDataPath;
		Host.Reset();
		// Settings are read again from the folder, as after a restart of the program.
		_ = SettingData.Instance;
		if (restart)
			Host.persistentDataPath = folder;
		// The game's resource caches are static and outlive a scene, as in the game: each test starts empty.
		DCResources.cache = null; DCResources.tagCache = null;
		DCResourceAsync.asyncList = null; DCResourceAsync.asyncDict = null; DCResourceAsync.currentLoading = null;
		DCResourceProvider.preparedDict = null; DCResourceProvider.preparedList = null;
		DCLog.isLogAvailable = false;
		data = new GameObject("dataClass").AddComponent<DataClass>();
		gop = new GameObject("gameObjectProvider").AddComponent<GameObjectProvider>();
		story = Fsm("storyboard", "idle");
		title = Fsm("titleFsm", "title");
		new GameObject("gameControl").AddComponent<GameControl>().fsm = title;
		toast = new GameObject("toaster").AddComponent<ToasterMessage>();
		toast.displayAnchor = new GameObject("anchor").transform;
	}

	// The "dlg" prefab (a Dialogue) that NotEnoughCredit and the shops open through PrefabProvider, held by a resource provider.
	public static void DlgPrefab () {
		Host.RegisterAsset("dlg", Make<Dialogue>("dlg").gameObject);
		DCResourceProvider p = Make<DCResourceProvider>("resources", false);
		p.isPrimary = true;
		p.resourcesList = new List<DCResourceProvider.ResourceEntity> { new DCResourceProvider.ResourceEntity { name = "dlg", path = "dlg", type = DCResourceType.GameObject } };
		p.gameObject.SetActive(true);
		new GameObject("prefabProvider").AddComponent<PrefabProvider>();
	}

	// A state machine registered by name, in the given states (the first is the start state).
	public static PlayMakerFSM Fsm (string name, params string[] states) {
		PlayMakerFSM fsm = Make<PlayMakerFSM>(name);
		foreach (string s in states)
			fsm.AddState(s);
		fsm.SetState(states[0]);
		return fsm;
	}

	// A screen named after its type (or name), wired as the scene would, registered, then activated (or left inactive).
	public static T Make<T> (string name = null, bool active = true) where T : Component {
		return Stage.Make<T>(name, active);
	}

	// The child object of a screen by name, found at any depth.
	public static GameObject Find (Component c, string name) {
		return c.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
	}

	// Index of the shown tab of a DCTab, -1 when none.
	public static int Tab (DCTab tab) {
		GameObject[] t = tab.tabs != null && tab.tabs.Length > 0 ? tab.tabs : Enumerable.Range(0, tab.transform.childCount).Select(i => tab.transform.GetChild(i).gameObject).ToArray();
		return Array.FindIndex(t, g => g.activeSelf);
	}

	// The texts of the toasts shown.
	public static List<string> Toasts () {
		return toast.displayAnchor.GetComponentsInChildren<Text>().Select(t => t.text).ToList();
	}

	// Runs frames until the condition holds (at most the given seconds).
	public static void Until (Func<bool> done, float seconds = 5f) {
		for (float t = 0; t < seconds && !done(); t += Host.frameStep)
			Host.Frame();
	}
}
