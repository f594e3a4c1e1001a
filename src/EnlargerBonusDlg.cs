/*
 * Offers the big-target bonus for bigTargetBonusCost or for a reward video. Either path starts a
 * ten-minute EnlargerTimer, tells the current target to rescale, refreshes every round info panel
 * found, and closes through BackEvent. BackEvent does nothing while a video plays. It advances the
 * "storyboard" FSM only outside "titleScene" and only when the active state name contains "popAD".
 */
using UnityEngine;
using UnityEngine.UI;

public class EnlargerBonusDlg : MonoBehaviour {

    const string UNITY_AD_EDITOR = "rewardedVideoZone";
    const string UNITY_AD = "reward";
    public Button adButton;
    public Text desc;
    public GameObject goldCostButton;
    public GameObject costSlot;
    public DCCostControl enlargerCost;

    private bool isAdPlaying = false;

    void OnEnable()
    {
        if (DataClass.Instance == null)
            return;
        adButton.gameObject.SetActive(true);
        adButton.interactable = RewardVideoControl.IsReady();
        // Both format arguments are literals. The 10 matches the minutes passed to StartTimer
        // below but is not taken from it.
        desc.text = string.Format(Localization.Get("targetLargerDesc"), 10, 1.5f);
        enlargerCost.Cost = DataClass.Instance.appData.bigTargetBonusCost;
        goldCostButton.SetActive(true);
        costSlot.SetActive(true);
        isAdPlaying = false;
    }

    private string UnityAD_ID()
    {
        if (Application.isEditor)
            return UNITY_AD_EDITOR;
        else
            return UNITY_AD;
    }

    public void Button_CostAD()
    {
        UserData userData = DataClass.Instance.userData;
        AppData appData = DataClass.Instance.appData;

        if (userData.ConsumeCost(appData.bigTargetBonusCost))
        {
            DCUtility.soundPopAtOrigin("coin");

            DCAnimation.Stop(ToasterMessage.Instance.gameObject);
            DCAnimation.AddWaitAnim(ToasterMessage.Instance.gameObject, 0.5f, () => {
                ToasterMessage.Instance.SetSimpleMessage(Localization.Get("targetLargetStart"));
            }, true, true);
            // The timer starts before the broadcast and the panel refreshes, so its state is
            // already Updated when they run.
            EnlargerTimer.Instance.StartTimer(10);

            GPAnalyticsManager.Instance.SendEvent("inGame", "bigTargetBonus", "cost");

            if (DataClass.Instance.gameData.currentTarget != null)
            {
                // DontRequireReceiver avoids an error when nothing under the target handles
                // UpdateTargetScale.
                DataClass.Instance.gameData.currentTarget.gameObject.BroadcastMessage("UpdateTargetScale", SendMessageOptions.DontRequireReceiver);
            }

            // Each panel type is looked up on its own, and types missing from the scene are
            // skipped, so any mix of duel, single and hunting panels works.
            RoundInfoDuel roundInfoDuel = FindObjectOfType<RoundInfoDuel>();
            if (roundInfoDuel != null)
            {
                roundInfoDuel.Refresh();
            }

            RoundInfoSingle roundInfoSingle = FindObjectOfType<RoundInfoSingle>();
            if (roundInfoSingle != null)
            {
                roundInfoSingle.Refresh();
            }

            RoundInfoHunting roundInfoHunting = FindObjectOfType<RoundInfoHunting>();
            if (roundInfoHunting != null)
            {
                roundInfoHunting.Refresh();
            }

			BackEvent();
        }
        else
        {
            NotEnoughCredit.PopNotEnoughDig(appData.bigTargetBonusCost);
        }
    }

    public void ButtonAct_AD()
    {
        isAdPlaying = true;

        // Removing the handlers before adding them keeps a single subscription of each, even if
        // the button is pressed more than once.
        RewardVideoControl.OnADFailed.OnAction -= ADFailed;
        RewardVideoControl.OnADFinished.OnAction -= ADFinished;
        RewardVideoControl.OnADFailed.OnAction += ADFailed;
        RewardVideoControl.OnADFinished.OnAction += ADFinished;

        RewardVideoControl.ShowVideo();
    }

    /// <summary>
    /// Repeats the paid path with the analytics label "-". isAdPlaying is cleared first because
    /// BackEvent would otherwise return without closing.
    /// </summary>
    private void ADFinished()
    {
        isAdPlaying = false;
        
        RewardVideoControl.OnADFailed.OnAction -= ADFailed;
        RewardVideoControl.OnADFinished.OnAction -= ADFinished;
        
        DCAnimation.Stop(ToasterMessage.Instance.gameObject);
        DCAnimation.AddWaitAnim(ToasterMessage.Instance.gameObject, 0.5f, () => {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("targetLargetStart"));
        }, true, true);
        EnlargerTimer.Instance.StartTimer(10);

        GPAnalyticsManager.Instance.SendEvent("inGame", "bigTargetBonus", "-");

        if (DataClass.Instance.gameData.currentTarget != null)
        {
            DataClass.Instance.gameData.currentTarget.gameObject.BroadcastMessage("UpdateTargetScale", SendMessageOptions.DontRequireReceiver);
        }

        RoundInfoDuel roundInfoDuel = FindObjectOfType<RoundInfoDuel>();
        if (roundInfoDuel != null)
        {
            roundInfoDuel.Refresh();
        }

        RoundInfoSingle roundInfoSingle = FindObjectOfType<RoundInfoSingle>();
        if (roundInfoSingle != null)
        {
            roundInfoSingle.Refresh();
        }

        RoundInfoHunting roundInfoHunting = FindObjectOfType<RoundInfoHunting>();
        if (roundInfoHunting != null)
        {
            roundInfoHunting.Refresh();
        }

        BackEvent();
    }

    /// <summary>
    /// Only the flag and the subscriptions are reset, and the dialog stays open so the player can
    /// try again.
    /// </summary>
    private void ADFailed()
    {
        isAdPlaying = false;

        RewardVideoControl.OnADFailed.OnAction -= ADFailed;
        RewardVideoControl.OnADFinished.OnAction -= ADFinished;
    }
    
    public void BackEvent()
    {
        if (isAdPlaying)
            return;
        // Application.loadedLevelName is the legacy API that returns the current scene name.
        if (Application.loadedLevelName != "titleScene")
        {
            if(GameObjectProvider.Instance.GetFSM("storyboard").ActiveStateName.IndexOf("popAD") >= 0)
                GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("NEXT");
        }
        GameObjectProvider.Instance.QuitObject(gameObject);
    }
}
