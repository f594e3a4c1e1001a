/*
 * On enable, shows the equipped character's sprite and a name: the Google Play player name when
 * connected, or "PLAYER" otherwise. Either UI field may be unassigned. With no equipped character
 * nothing is changed, including the name.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerIconSlot : MonoBehaviour {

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
        ItemOriginalData item = DataClass.Instance.userData.GetEquippedItem(ItemType.character);
        if (item == null)
            return;
        if (playerIcon != null)
        {
            playerIcon.sprite = item.itemSprite;
            playerIcon.SetNativeSize();
        }
        if (playerNameText != null)
        {
            if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            {
                playerNameText.text = SA_Singleton<GooglePlayManager>.instance.player.name;
            }
            else
            {
                playerNameText.text = "PLAYER";
            }
        }
    }
}
