/*
 * On enable, shows the current rival's face sprite and localized name. If there is no rival data
 * both are left unchanged, and either UI field may be unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RivalIconSlot : MonoBehaviour {

    public Image playerIcon;
    public Text playerNameText;

    void OnEnable()
    {
        if (DataClass.Instance == null)
            return;
        UpdateUI();
    }

    void UpdateUI()
    {
        RivalOriginalData rivalData = DataClass.Instance.gameData.GetCurrentRivalData();
        if (rivalData == null)
            return;
        if (playerIcon != null)
        {
            playerIcon.sprite = rivalData.faceSprite;
            playerIcon.SetNativeSize();
        }
        if (playerNameText != null)
        {
            playerNameText.text = Localization.Get(rivalData.name);
        }
    }
}
