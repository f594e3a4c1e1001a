/*
 * Free-gold button that is usable only while Tapjoy is connected. If Tapjoy is not connected on
 * enable, it subscribes to the connect-success event. When that event fires, it enables the button
 * and unsubscribes. OnDisable also unsubscribes, covering the case where the event never fired.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopFreeSlot : MonoBehaviour {
    public GameObject activator;
    public Button freeGoldButton;

    void OnEnable() {
        Debug.Log("Tapjoy is connected : " + TapjoyManager.Instance.isConnected);
        freeGoldButton.interactable = TapjoyManager.Instance.isConnected;

        if (!TapjoyManager.Instance.isConnected)
            TapjoyUnity.Tapjoy.OnConnectSuccess += HandleConnectSuccess;
    }

    void OnDisable() {
        TapjoyUnity.Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
    }

    public void ButtonAct() {
        TapjoyManager.Instance.GotoTapjoy();
    }

    public void HandleConnectSuccess() {
        TapjoyUnity.Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
        freeGoldButton.interactable = true;
    }
}
