/*
 * One coin-pack slot. Init shows the pack from GoldItemData and selects tab 1 when its state is
 * negative, otherwise tab 0. The button sends the item to the activator as ReteyGetGoldItem or
 * GoldItemSelect, using the same state test.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGoldSlot : MonoBehaviour {
    public GameObject activator;
    public Text itemName;
    public Text bonusName;
    public Text buyBtnName;

    public DCTab buttonTab;

    GoldItemData itemData;

    public void Init(GoldItemData goldItemData) {
        itemData = goldItemData;

        buttonTab.TabSelect(itemData.state < 0 ? 1 : 0);

        if (bonusName != null) {
            bonusName.gameObject.SetActive(itemData.bonus > 0);
            bonusName.text = string.Format("+{0}%", itemData.bonus.ToString());              
        }

        // Amounts above 999 use intToSimple's short form; for example, 500 shows as 500, while
        // 1000 goes through intToSimple.
        if (itemData.gold > 999) {
            itemName.text = DCUtility.intToSimple(itemData.gold, true);
        } else {
            itemName.text = itemData.gold.ToString("N0");
        }

        // The price always shows with a dollar sign and two decimals; for example, 0.99 shows as
        // $0.99.
        buyBtnName.text = string.Format("${0}", itemData.cost.ToString("0.00"));
    }

    public void ButtonAct() {
        if (itemData.state < 0) {       
            activator.SendMessage("ReteyGetGoldItem", itemData);
        } else {           
            activator.SendMessage("GoldItemSelect", itemData);
        }
    }
}
