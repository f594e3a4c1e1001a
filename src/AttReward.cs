/*
 * Lists the attendance-reward slots and pays out the one the user picks. Each slot gets its array
 * index as its reward index, so the order of slotList sets which day each slot shows. Slots send
 * their clicks back here through SelectSlot by message.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AttReward : DCAnimateClose {  
    public AttRewardSlot[] slotList;

    void OnEnable() {
        if (DataClass.Instance == null)
            return;

        UpdateUI();
    }

    void UpdateUI() {
        for (int i = 0; i < slotList.Length; i++)
            slotList[i].Init(i);
    }

    void SelectSlot(AttRewardSlot slot) {
        AppData appData = DataClass.Instance.appData;
        UserData data = DataClass.Instance.userData;

        // Each index pays only once. The flag is cleared before the reward is added, so a repeat
        // click returns here.
        if (!data.attRewardGetTable[slot.id])
            return;

        data.attRewardGetTable[slot.id] = false;

        data.AddCost(appData.attRewardList[slot.id]);
        ToasterMessage.Instance.SetSimpleMessage(Localization.Get("getReward"), string.Empty);

        UpdateUI();

        DataClass.Instance.SaveUserData();

        // Saves first, then refreshes the new-reward mark if one exists in the scene.
        AttRewardNewMark mark = Object.FindObjectOfType<AttRewardNewMark>();

        if (mark != null)
            mark.Refresh();
    }
}
