/*
 * Shows one attendance day with its reward cost and a DAY label numbered from one. Its button is
 * enabled only while the user's claim flag for its index is set. A click is forwarded by
 * SendMessage as SelectSlot to the activator object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttRewardSlot : MonoBehaviour {
    public GameObject activator;

    public int id;

    public DCCostControl costControl;
    public Image buttonImage;
    public Text dayText;

    public Sprite getSprite;
    public Sprite noSprite;   

    public GameObject checkMarkObj;

    public void Init(int id) {
        this.id = id;

        UpdateUI();
    }

    public void Refresh() {
        UpdateUI();
    }

    void UpdateUI() {
        AppData appData = DataClass.Instance.appData;
        UserData data = DataClass.Instance.userData;
        int cnt = data.attendanceCount;

        costControl.Cost = appData.attRewardList[id];

        checkMarkObj.SetActive(false);

        // A cleared flag disables the button and shows the no sprite. The check mark then appears
        // only when the index is below attendanceCount. For example, a count of 3 marks DAY 1 to
        // DAY 3.
        if (!data.attRewardGetTable[id]) {
            GetComponent<Button>().interactable = false;
            buttonImage.sprite = noSprite;
            checkMarkObj.SetActive(id < cnt);
        } else {
            GetComponent<Button>().interactable = true;
            buttonImage.sprite = getSprite;
        }

        dayText.text = string.Format("DAY {0}", id + 1);   
        // Resizes the button after the sprite swap so it takes the new sprite's size.
        buttonImage.SetNativeSize();
    }

    public void ButtonAct_Get() {       
        activator.SendMessage("SelectSlot", this, SendMessageOptions.DontRequireReceiver);
    }
}
