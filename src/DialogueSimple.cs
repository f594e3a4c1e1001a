/*
 * Minimal dialog whose content lives in the prefab. Init stores only the handler and whether a
 * selection should leave the dialog open. Selecting plays a click sound, calls the handler with
 * the option, and kills the dialog unless dontKiilWithSelect was set.
 */
using UnityEngine;

public class DialogueSimple : DCAnimateClose {
    string yesSound;
    string noSound;

    bool dontKiilWithSelect;
    System.Action<int> selectAction;

    void OnEnable() {
        DCUtility.soundPop(gameObject, "pop");
        noSound = yesSound = "click";
    }

    void OnDisable() {
    }

    public void Init(System.Action<int> handler, bool dontKiilWithSelect = false) {
        this.dontKiilWithSelect = dontKiilWithSelect;
        selectAction = handler;
    }

    public void ButtonActSelect(int selectOption) {
        DCUtility.soundPopAtOrigin(selectOption == 0 ? yesSound : noSound);

        if (selectAction != null)
            selectAction(selectOption);

        if (!dontKiilWithSelect)
            GameObjectProvider.Instance.KillObject(gameObject);
    }
}
