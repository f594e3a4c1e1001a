using System;
using UnityEngine;

// Settings saved as "settingData"; loaded on first use (before DataClass exists) and again when the data folder changes.
[Serializable]
public class SettingData {
	static SettingData instance;
	static string loadedPath;

	public int flyAnimDisplay = 1;
	public int socialLogin;

	public static SettingData Instance {
		get {
			if (instance == null || loadedPath != Application.persistentDataPath) {
				loadedPath = Application.persistentDataPath;
				instance = DCFileManager.Load<SettingData>("settingData") ?? new SettingData();
			}
			return instance;
		}
	}

	public void SaveSetting () {
		DCFileManager.Save("settingData", this);
	}
}
