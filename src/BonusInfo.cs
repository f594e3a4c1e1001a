/*
 * On enable, shows the bonus coins per pile for the current round-clear count, unless DataClass is
 * missing.
 */
using UnityEngine;

using UnityEngine.UI;

public class BonusInfo : DCAnimateClose {
    public Text bonusPerPilesText;

    void OnEnable() {
        if (DataClass.Instance == null)
            return;

        bonusPerPilesText.text = DCConst.GetBonusCoinPerPiles(DataClass.Instance.gameData.GetCurrentRoundClearCount()).ToString();
    }
}
