/*
 * Opens a dialog from the dlg prefab under UIAnchor when the user lacks a cost's currency. Gold
 * costs offer the coinShop object, and any other cost type offers the credit object. Option 0
 * starts that object, and any other option just closes.
 */
using UnityEngine;

public static class NotEnoughCredit
{
    public static void PopNotEnoughDig(DCCost cost)
    {
        var dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();

        if (cost.type == DCCostType.gold) {
            dlg.Init(Localization.Get("notEnoughCoin"), null, Localization.Get("notEnoughCoinDesc"), Localization.Get("buy"), Localization.Get("cancel"), (num) => {
                if (num == 0)
                    GameObjectProvider.Instance.StartupObject("coinShop", null);         
            });
        } else {
            dlg.Init(Localization.Get("notEnoughDia"), null, Localization.Get("notEnoughDiaDesc"), Localization.Get("buy"), Localization.Get("cancel"), (num) => {
                if (num == 0)
                    GameObjectProvider.Instance.StartupObject("credit", null);      
            });
        }
    }

}
