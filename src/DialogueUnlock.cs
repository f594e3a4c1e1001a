/*
 * Shows a popup with an unlock condition, an optional icon and, when the cost is paid, an unlock
 * button with the cost and the current credit. Pressing a button plays a sound, passes the chosen
 * option to the caller's handler, then removes the popup. OnEnable resets both sounds to "click",
 * so Init must run after the object is enabled or its custom sounds are overwritten.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DialogueUnlock : MonoBehaviour {

	public Text titleText;
	public Text messageText;
	public Text yesText;
	public Text noText;
	public GameObject unlockBtnObject;
	public Image iconImage;
	public DCCostControl costControl;
	public GameObject currentCreditObject;
	
	private string noSound;
	private string yesSound;
	private Action<int> selectAction;
	
	void OnEnable()
	{
		DCUtility.soundPop(gameObject);
		noSound = yesSound = "click";
	}
	
	void OnDisable()
	{
	}

    public void Init(string title, Sprite iconSprite, UnlockCondition unlockCond, Action<int> handler, string yesSoundName = "", string noSoundName = "")
    {
        titleText.text = title;
        messageText.text = unlockCond.GetUnlockCondString();
        noText.text = Localization.Get("ok");
        selectAction = handler;

        // The notAvailable and free cost types hide both the unlock button and the credit display,
        // which leaves only the "ok" option.
        if (unlockCond.unlockCost.type == DCCostType.notAvailable || unlockCond.unlockCost.type == DCCostType.free)
        {
            unlockBtnObject.SetActive(false);
            currentCreditObject.SetActive(false);
        }
        else
        {
            unlockBtnObject.SetActive(true);
            yesText.text = Localization.Get("unlock");
            costControl.Cost = unlockCond.unlockCost;
            currentCreditObject.SetActive(true);
        }

        if (iconSprite == null)
            iconImage.gameObject.SetActive(false);
        else
        {
            iconImage.gameObject.SetActive(true);
            iconImage.sprite = iconSprite;
            iconImage.SetNativeSize();
        }

        // A null or empty name keeps the "click" default set in OnEnable.
        if (!string.IsNullOrEmpty(yesSoundName))
            yesSound = yesSoundName;
        if (!string.IsNullOrEmpty(noSoundName))
            noSound = noSoundName;
    }

	public void ButtonActSelect(int selectOption)
	{
		// Option 0 is the unlock choice and plays yesSound, and any other value plays noSound. The
		// handler runs before KillObject, so this object still exists while it runs.
		DCUtility.soundPopAtOrigin((selectOption == 0 ? yesSound : noSound), false);
		if(selectAction != null)
			selectAction(selectOption);
		GameObjectProvider.Instance.KillObject(this.gameObject);
    }
}
