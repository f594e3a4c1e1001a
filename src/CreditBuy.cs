/*
 * Coin shop panel that pauses the game while open, then resumes and saves when closed. Each
 * ShopGoldSlot is bound to the goldItemData entry with the same index. Slots call back here by
 * message: GoldItemSelect for a purchase, and ReteyGetGoldItem for an item whose state is
 * negative. The coins granted are gold plus the bonus percent, rounded down. The slots are rebound
 * after each purchase result so their tabs follow the new states.
 */
using UnityEngine;

public class CreditBuy : DCAnimateClose {
    public ShopGoldSlot[] goldSlot;

    string placementName = "AppLaunch";
    
    void OnEnable() {
        GameControl.PauseGame();

        DCAnimation.Stop(this.gameObject);  
        InitDiaTab();
    }

    void OnDisable() {
        GameControl.ResumeGame();
        DataClass.Instance.SaveUserData();
    }

    void InitDiaTab() {
        // goldItemData needs at least as many entries as goldSlot, because index i of each is
        // paired.
        for (int i = 0; i < goldSlot.Length; i++) {
            goldSlot[i].Init(DataClass.Instance.appData.goldItemData[i]);
        }
    }

    public void GoldItemSelect(GoldItemData itemData) {
        if (isQuit)
            return;

        if (Application.isEditor) {
            // In the editor, coins are granted directly without billing. For example, gold 1000
            // with bonus 15 adds 1000 + floor(150) = 1150.
            DataClass.Instance.userData.CoinNum += itemData.gold + Mathf.FloorToInt(itemData.gold * (itemData.bonus / 100f));

            // The toast is queued 0.5 seconds later, and only when no toast is already under
            // displayAnchor.
            if (ToasterMessage.Instance != null && ToasterMessage.Instance.displayAnchor.childCount == 0) {
                DCAnimation.AddWaitAnim(gameObject, 0.5f, () => { ToasterMessage.Instance.SetSimpleMessage(string.Format("{0} + {1:N0}", Localization.Get("gold"), itemData.gold), "pop"); }, true, true);
            }

            DataClass.Instance.SaveUserData();
        } else if (BillingManager.isInited) {
            // The waiting screen stays up until the purchase callback runs, which quits it first
            // for every result code.
            GameObjectProvider.Instance.StartupObject("waitingScreen", null);
            var handler = PurchaseHandler.NewPurchaseHandler(itemData.GPItemID, resultCode => {
                GameObjectProvider.Instance.QuitObject("waitingScreen");

                // Result -1 resets state to 0 with no coins. Result -2 sets state to -1, so the
                // slot shows tab 1 and sends its next tap to ReteyGetGoldItem. Result 0 grants the
                // coins and saves. Any other code leaves state unchanged.
                switch (resultCode) {
                    case -1:
                        itemData.state = 0;
                        break;
                    case -2:
                        itemData.state = -1;
                        break;
                    case 0:
                        itemData.state = 0;
                        DataClass.Instance.userData.CoinNum += itemData.gold + Mathf.FloorToInt(itemData.gold * (itemData.bonus / 100f));                     
                        DataClass.Instance.SaveUserData();

                        GPAnalyticsManager.Instance.SendEvent("shop", "buy coin" , "coin " + itemData.gold.ToString("N0"));

                        if (ToasterMessage.Instance != null && ToasterMessage.Instance.displayAnchor.childCount == 0) {
                            DCAnimation.AddWaitAnim(gameObject, 0.5f, () => { ToasterMessage.Instance.SetSimpleMessage(string.Format("{0} + {1:N0}", Localization.Get("gold"), itemData.gold), "pop"); }, true, true);
                        }

                        break;
                }

                InitDiaTab();
            });

            handler.PurchaseItem();
        } else {
            AndroidMessage.Create("Billing manager Error", "Connet internet and Reopen this app");
        }
    }

    public void ReteyGetGoldItem(GoldItemData itemData) {
        if (isQuit)
            return;

        if (BillingManager.isInited) {
            // Differs from GoldItemSelect: no waiting screen, and it ends with ConsumeItem instead
            // of PurchaseItem. Result -2 keeps state at -1. Result 0 grants the coins and resets
            // state to 0. Other codes change nothing.
            var handler = PurchaseHandler.NewPurchaseHandler(itemData.GPItemID, resultCode => {
                switch (resultCode) {
                case -2:
                    itemData.state = -1;
                    break;
                case 0:
                    DataClass.Instance.userData.CoinNum += itemData.gold + Mathf.FloorToInt(itemData.gold * (itemData.bonus / 100f));
                    DataClass.Instance.SaveUserData();

                    GPAnalyticsManager.Instance.SendEvent("shop", "buy coin" , "coin " + itemData.gold.ToString("N0"));

                    itemData.state = 0;

                    if (ToasterMessage.Instance != null && ToasterMessage.Instance.displayAnchor.childCount == 0) {
                        DCAnimation.AddWaitAnim(gameObject, 0.5f, () => { ToasterMessage.Instance.SetSimpleMessage(string.Format("{0} + {1:N0}", Localization.Get("gold"), itemData.gold), "pop"); }, true, true);
                    }

                    break;
                }

                InitDiaTab();
            });

            handler.ConsumeItem();
        } else {
            AndroidMessage.Create("Billing manager Error", "Connet internet and Reopen this app");
        }
    }

    /// <summary>
    /// Adds a fixed amount per index: 0, 1 and 2 give 100, 600 and 15000 coins, and any other index
    /// adds nothing. Nothing is saved here; the save in OnDisable stores the change.
    /// </summary>
    public void ButtonAct_Buy(int selectNum) {
        UserData data = DataClass.Instance.userData;

        switch (selectNum) {
        case 0:
            data.CoinNum += 100;
            break;
        case 1:
            data.CoinNum += 600;
            break;
        case 2:
            data.CoinNum += 15000;
            break;
        }
    }
}
