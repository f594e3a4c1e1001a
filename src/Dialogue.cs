/*
 * General yes/no dialog. Init sets the texts, icon, handler and optional sounds. ButtonActSelect
 * plays a sound, calls the handler with the option, then kills its own object through
 * GameObjectProvider. Option 0 picks the yes sound, and every other value picks the no sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dialogue : DCAnimateClose {
    public Text titleText;
    public Text messageText;

    public Text yesText;
    public Text noText;

    public GameObject yesBtn;
    public GameObject noBtn;

    public Image iconImage;

    string noSound;
    string yesSound;

    System.Action<int> selectAction;

    void OnEnable() {
        DCUtility.soundPop(gameObject, "pop");
        // The sounds reset to click on each enable, so custom names passed to Init hold only if
        // Init runs after enabling.
        noSound = yesSound = "click";
    }

    void OnDisable() {
    }

    public void Init(string title, Sprite iconSprite, string message, string yesCaption, string noCaption, System.Action<int> handler, string yesSoundName = "", string noSoundName = "") {
        if (titleText != null)
            titleText.text = title;

        messageText.text = message;

        selectAction = handler;

        // A null or empty caption hides its button, so passing a single caption gives a one-button
        // dialog.
        if (string.IsNullOrEmpty(yesCaption))
            yesBtn.SetActive(false);
        else {
            yesBtn.SetActive(true);
            yesText.text = yesCaption;
        }

        if (string.IsNullOrEmpty(noCaption))
            noBtn.SetActive(false);
        else {
            noBtn.SetActive(true);
            noText.text = noCaption;
        }

        if (iconSprite == null) {
            iconImage.gameObject.SetActive(false);
        } else {
            iconImage.gameObject.SetActive(true);
            iconImage.sprite = iconSprite;

            // Native size is applied only when the image does not preserve aspect;
            // aspect-preserving layouts keep their set size.
            if (!iconImage.preserveAspect)
                iconImage.SetNativeSize();
        }

        if (!string.IsNullOrEmpty(yesSoundName))
            yesSound = yesSoundName;

        if (!string.IsNullOrEmpty(noSoundName))
            noSound = noSoundName;
    }

    public void ButtonActSelect(int selectOption) {
        if (isQuit || isKill)
            return;

        DCUtility.soundPopAtOrigin(selectOption == 0 ? yesSound : noSound);

        // The handler runs before KillObject, while this dialog still exists.
        if (selectAction != null)
            selectAction(selectOption);

        if (GameObjectProvider.Instance != null)
            GameObjectProvider.Instance.KillObject(gameObject);
    }
}
