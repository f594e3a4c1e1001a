using System;
using UnityEngine;
using UnityEngine.UI;

// The start: plays the engine's part. It builds the loading scene, runs the frame loop, taps what a
// player would tap, builds the title scene when LoadedScene loads it, and prints what the screens show.
public static class Program {
	public static LoadedScene loading;
	public static CreditSlot credit;
	public static EquipRoom equipRoom;

	public static int Main (string[] args) {
		Host.Reset();
		if (args.Length > 0)
			Host.persistentDataPath = System.IO.Directory.CreateDirectory(args[0]).FullName;
		Console.WriteLine("save folder: " + Host.persistentDataPath);
		Loading();
		Dialogue dlg = loading.dlg;
		Until(() => dlg.gameObject.activeSelf);
		Console.WriteLine("dialog: " + dlg.messageText.text);
		dlg.ButtonActSelect(0);
		Until(() => loading.interect.tabs[0].activeSelf);
		Console.WriteLine("tap start");
		loading.ButtonAct_Start();
		Console.WriteLine("dialog: " + dlg.messageText.text + " [" + dlg.yesText.text + "]");
		dlg.ButtonActSelect(0);
		Until(() => Application.loadedLevelName == "titleScene");
		Host.Run(0.5f);
		Console.WriteLine("scene: " + Application.loadedLevelName + ", sign-in: " + GooglePlayConnection.state);
		Console.WriteLine("coins: " + credit.credit.GetComponent<Text>().text);
		equipRoom.ButtonAct_TabSelect(1);
		Console.WriteLine("bow: " + equipRoom.itemNameText.text);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Console.WriteLine("back key: " + GameControl.Instance.fsm.ActiveStateName);
		return Application.loadedLevelName == "titleScene" ? 0 : 1;
	}

	// The loading scene: LoadedScene with its gauge, effect, start tab (two tabs) and dialog.
	public static void Loading () {
		Host.RegisterScene("titleScene", Title);
		loading = Stage.Make<LoadedScene>("loadedScene", false);
		loading.sceneName = "titleScene";
		loading.dlg.gameObject.SetActive(false);
		loading.gameObject.SetActive(true);
	}

	// The title scene: the kept data, the title state machine, the screen registry, the toaster,
	// the coin counter and the equipment room with its camera.
	public static void Title () {
		new GameObject("dataClass").AddComponent<DataClass>();
		GameObjectProvider gop = new GameObject("gameObjectProvider").AddComponent<GameObjectProvider>();
		PlayMakerFSM fsm = Stage.Make<PlayMakerFSM>("titleFsm");
		fsm.AddState("title");
		fsm.AddState("equipRoom");
		fsm.AddGlobalTransition("EQUIP", "equipRoom");
		fsm.SetState("title");
		new GameObject("gameControl").AddComponent<GameControl>().fsm = fsm;
		ToasterMessage toast = new GameObject("toaster").AddComponent<ToasterMessage>();
		toast.displayAnchor = new GameObject("anchor").transform;
		credit = Stage.Make<CreditSlot>("credit", false);
		credit.credit.gameObject.AddComponent<Text>();
		credit.gameObject.SetActive(true);
		EquipRoomCamControl cam = Stage.Make<EquipRoomCamControl>("equipRoomCam");
		cam.tabShots = new Transform[6];
		for (int i = 0; i < 6; i++)
			cam.tabShots[i] = new GameObject("shot" + i).transform;
		equipRoom = Stage.Make<EquipRoom>("equipRoom", false);
		equipRoom.buttonTransform = cam.tabShots;
		fsm.SendEvent("EQUIP");
		gop.StartupObject("equipRoom", "enterRoom");
	}

	static void Until (Func<bool> done) {
		for (float t = 0; t < 20f && !done(); t += Host.frameStep)
			Host.Frame();
	}
}
