/*
 * Confirmation dialog for loading a saved UserData. Init rejects saves newer than
 * UserData.currentVersion with a native dialog. Otherwise it upgrades the save through
 * VersionMatch, starts downloading its screenshot, and shows its mode scores and coins. Confirming
 * replaces DataClass's user data, saves, and sends GB_LOAD to the game FSM; cancelling only kills
 * the dialog.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DialogueLoad : DCAnimateClose {
    private UserData data;

    public Image screenshot;
    public Text gameDescText;
    public DCTab screenLoadTab;

    public Text goldText;

    string noSound;
    string yesSound;

    void OnEnable() {
        DCUtility.soundPop(gameObject, "pop");
        noSound = yesSound = "click";
    }

    public void Init(string screenShotURL, UserData data) {
        this.data = data;

        // A newer save returns before the tab, screenshot and texts are set, so the dialog stays
        // unfilled behind the native prompt.
        if (data.version > UserData.currentVersion) {
            AndroidDialog dlg = AndroidDialog.Create("Version Error", "Save file version mismatch.\n Please upgrade this game");
            dlg.ActionComplete += OnDialogClose;

            return;
        }

        data.VersionMatch();

        // Tab 0 shows until LoadSnapshot finishes and switches to tab 1, which holds the
        // screenshot.
        screenLoadTab.TabSelect(0);
        StartCoroutine(LoadSnapshot(screenShotURL));

        // N0 adds thousands separators to each all-season score; for example, 12345 shows as
        // 12,345 in an English culture.
        gameDescText.text = string.Format("<color=grey>{0}</color> : {1:N0}\n<color=grey>{2}</color> : {3:N0}\n<color=grey>{4}</color> : {5:N0}", Localization.Get("singleGame"), data.recordData.GetSingleAllSasonScore(), Localization.Get("duelGame"), data.recordData.GetDualAllSasonScore(), Localization.Get("huntingGame"), data.recordData.GetHuntingAllSasonScore());
        goldText.text = data.CoinNum.ToString();
    }

    void OnDialogClose(AndroidDialogResult result) {
        // YES opens a market page, NO quits the app, and any other result does nothing.
        switch (result) {
            case AndroidDialogResult.YES:
            Application.OpenURL("market://details?id=kr.co.lanvomex.archery3d");
            break;
            case AndroidDialogResult.NO:
            Application.Quit();
            break;
        }
    }

    public void ButtonActSelect(int selectOption) {
        DCUtility.soundPopAtOrigin(selectOption == 0 ? yesSound : noSound);

        if (selectOption == 0) {
            bool loadSucceed = true;

            // The data passes through the userData file entry's FileBody before it reaches
            // DataClass. The as cast gives null if FileBody returns a non-UserData value. Any
            // exception quits the app and skips the save.
            try {
                DCFileData fileData = DCFileManager.getFileData("userData");
                fileData.FileBody = data;

                DataClass.Instance.userData = fileData.FileBody as UserData;
            } catch {
                loadSucceed = false;

                Application.Quit();
            }

            if (loadSucceed) {
                DataClass.Instance.SaveUserData();
            }

            GameControl.Instance.fsm.SendEvent("GB_LOAD");

            GameObjectProvider.Instance.KillObject(gameObject);
        }

        if (selectOption == 1)
            GameObjectProvider.Instance.KillObject(gameObject);
    }

    IEnumerator LoadSnapshot(string url) {
        WWW www = new WWW(url);
        yield return www;

        // The sprite covers the whole downloaded texture, with its pivot at the bottom-left
        // corner.
        Sprite spr = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0), 48f);
        www.Dispose();

        screenshot.sprite = spr;

        screenLoadTab.TabSelect(1);
    }
}
