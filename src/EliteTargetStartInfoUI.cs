/*
 * Shows the elite target mode's total, daily best and best scores, and highlights the field slot
 * whose bgId matches the stored one. OnEnable refreshes the labels, then the slot states and
 * highlight, then stops the ScrollRect and jumps its content to the match. SelectField stores a
 * new bgId and re-marks the slots without moving the scroll.
 */
using UnityEngine;
using UnityEngine.UI;

public class EliteTargetStartInfoUI : MonoBehaviour {

	public FriendFieldSlot[] fieldSlot;
    public Transform fieldSelFxObj;
    public Transform fieldContents;

    public Text totalScoreText;
    public Text dailyScoreText;
    public Text bestScoreText;

    void OnEnable()
    {
        if (DataClass.Instance == null)
            return;
        UpdateUI();
        UpdateFieldUI();
        UpdateFieldPositionReset();
    }

    void UpdateFieldPositionReset()
    {
        UserData userData = DataClass.Instance.userData;

        // Zeroing the velocity first stops leftover scroll inertia from moving the content after
        // the jump.
        fieldContents.parent.GetComponent<ScrollRect>().velocity = Vector2.zero;
        for (int i = 0; i < fieldSlot.Length; ++i)
        {
            if (fieldSlot[i].bgId == userData.eliteTargetGameData.bgId)
            {
                // Uses 150 units per slot index, so the slot at i = 2 puts the content at x =
                // -300. Only the first match counts, and if no slot matches the position stays
                // unchanged.
                fieldContents.localPosition = new Vector3(-150 * i, 0f, 0f);
                break;
            }
        }
    }

    void UpdateFieldUI()
    {
        UserData userData = DataClass.Instance.userData;

        Transform origin = null;
        for (int i = 0; i < fieldSlot.Length; ++i)
        {
            if (fieldSlot[i].bgId == userData.eliteTargetGameData.bgId)
            {
                fieldSlot[i].Init(true);
                origin = fieldSlot[i].transform;
            }
            else
            {
                fieldSlot[i].Init(false);
            }
        }
        
        // If no slot matches, the highlight stays where it was. If several match, the last one
        // wins because origin is overwritten.
        if (origin != null)
        {
            fieldSelFxObj.localPosition = origin.localPosition;
        }
    }

    void UpdateUI()
    {
        // "{0:n0}" adds group separators and drops decimals, so 12345 shows as "12,345" under an
        // English culture.
        totalScoreText.text = string.Format("{0:n0}", DataClass.Instance.userData.eliteTargetGameData.TotalScore);
        dailyScoreText.text = string.Format("{0:n0}", DataClass.Instance.userData.eliteTargetGameData.DailyBestScore);
        bestScoreText.text = string.Format("{0:n0}", DataClass.Instance.userData.eliteTargetGameData.BestScore);
    }

    void SelectField(FriendFieldSlot slot)
    {
        UserData userData = DataClass.Instance.userData;

        userData.eliteTargetGameData.bgId = slot.bgId;

        UpdateFieldUI();
    }
}
