/*
 * Yes/no dialog that also shows a DCCost through costControl. It follows Dialogue's select flow,
 * but it never hides a button and always sizes the icon natively. GameObjectProvider.Instance must
 * exist when a button is pressed. The fields are protected so DialogueItemUse can fill them in its
 * own Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueCost : DCAnimateClose {
    public Text titleText;
    public Text messageText;

    public Text yesText;
    public Text noText;

    public Image iconImage;

    public DCCostControl costControl;

    protected string noSound;
    protected string yesSound;

    protected System.Action<int> selectAction;

    void OnEnable() {
        DCUtility.soundPop(gameObject, "pop");
        // The sounds revert to click on each enable, so custom names given to Init hold only if
        // Init runs after enabling.
        noSound = yesSound = "click";
    }

    void OnDisable() {
    }

    public void Init(string title, Sprite iconSprite, string message, string yesCaption, string noCaption, DCCost costValue, System.Action<int> handler, string yesSoundName = "", string noSoundName = "") {
        titleText.text = title;
        messageText.text = message;

        yesText.text = yesCaption;
        noText.text = noCaption;

        selectAction = handler;

        costControl.Cost = costValue;

        if (iconSprite == null) {
            iconImage.gameObject.SetActive(false);
        } else {
            iconImage.gameObject.SetActive(true);
            iconImage.sprite = iconSprite;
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

        // Option 0 plays the yes sound; every other option plays the no sound.
        DCUtility.soundPopAtOrigin(selectOption == 0 ? yesSound : noSound);

        if (selectAction != null)
            selectAction(selectOption);

        GameObjectProvider.Instance.KillObject(gameObject);
    }
}
