/*
 * Offers the player one more arrow, either for appData.arrowRefillCost or for watching a rewarded
 * ad. Both paths add one to PlayerRemainArrow, send REFILL to the storyboard FSM and quit the
 * panel. Declining sends GAMEOVER instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneMoreArrow : DCAnimateClose {
    const string UNITY_AD_EDITOR = "rewardedVideoZone";
    const string UNITY_AD = "reward";

    public DCCostControl refillCost;
    public Button adButton;

    void OnEnable() {
        refillCost.Cost = DataClass.Instance.appData.arrowRefillCost;
        // The ad button is enabled only if the ad is ready when the panel opens; it is not checked
        // again later.
        adButton.interactable = UnityAdsHelper.isReady(UnityAD_ID());          
    }

    string UnityAD_ID() {
        if (Application.isEditor) {
            return UNITY_AD_EDITOR;
        } else {
            return UNITY_AD;
        }
    }

    public void ButtonAct_Refill() {
        UserData data = DataClass.Instance.userData;

        // On failure, the not-enough dialog opens for the same cost's currency type and this panel
        // stays open.
        if (data.ConsumeCost(DataClass.Instance.appData.arrowRefillCost)) {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("refilledArrow"), string.Empty);
            DataClass.Instance.gameData.PlayerRemainArrow++;
            GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("REFILL");
            GameObjectProvider.Instance.QuitObject(gameObject);
        } else {
            NotEnoughCredit.PopNotEnoughDig(DataClass.Instance.appData.arrowRefillCost);
        }
    }

    public void ButtonAct_AD() {
        // Removing before adding keeps one subscription each, even after repeated presses. Each
        // handler removes both subscriptions when its event fires.
        UnityAdsHelper.OnADFailed.OnAction -= ADFailed;
        UnityAdsHelper.OnADFinished.OnAction -= ADFinished;
        UnityAdsHelper.OnADFailed.OnAction += ADFailed;
        UnityAdsHelper.OnADFinished.OnAction += ADFinished;

        UnityAdsHelper.ShowAd(UnityAD_ID(), true);
    }

    /// <summary>
    /// num is ignored; every option ends the game.
    /// </summary>
    public void ButtonActSelect(int num) {
        GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("GAMEOVER");
        GameObjectProvider.Instance.QuitObject(gameObject);     
    }

    void ADFinished() {
        UnityAdsHelper.OnADFailed.OnAction -= ADFailed;
        UnityAdsHelper.OnADFinished.OnAction -= ADFinished;

        DCAnimation.Stop(ToasterMessage.Instance.gameObject);
        // Stops the toaster's animations first, then queues the refill message to show 0.5 seconds
        // later.
        DCAnimation.AddWaitAnim(ToasterMessage.Instance.gameObject, 0.5f, () => { ToasterMessage.Instance.SetSimpleMessage(Localization.Get("refilledArrow"), string.Empty); }, true, true);

        DataClass.Instance.gameData.PlayerRemainArrow++;
        GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("REFILL");
        GameObjectProvider.Instance.QuitObject(gameObject);  
    }

    void ADFailed () {
        UnityAdsHelper.OnADFailed.OnAction -= ADFailed;
        UnityAdsHelper.OnADFinished.OnAction -= ADFinished;
    }
}
