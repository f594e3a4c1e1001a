/*
 * Cost dialog that also lists an item's options. Its Init repeats DialogueCost's steps instead of
 * calling them, then fills the option slots.
 */
using UnityEngine;

public class DialogueItemUse : DialogueCost {
    public ItemOptSlot[] itemOptSlot;

    /// <summary>
    /// An overload with an extra ItemOriginalData parameter. Calling the base Init instead leaves
    /// the option slots untouched.
    /// </summary>
    public void Init(string title, Sprite iconSprite, ItemOriginalData itemData, string message, string yesCaption, string noCaption, DCCost costValue, System.Action<int> handler, string yesSoundName = "", string noSoundName = "") {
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

        // Slots past the item's option count get Init(null). For example, 4 slots with 2 options
        // fill slots 0 and 1 and pass null to slots 2 and 3. itemData must not be null.
        for (int i = 0; i < itemOptSlot.Length; i++) {
            if (i < itemData.itemOption.Count) {
                itemOptSlot[i].Init(itemData.itemOption[i]);
            } else {
                itemOptSlot[i].Init(null);
            }
        }
    }
}
