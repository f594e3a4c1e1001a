/*
 * A countdown prompt lets the player continue, either by paying eliteContinueCost or by watching a
 * reward video, and each path sends CONTINUE to the "storyboard" FSM. When the countdown runs out,
 * or the player backs out, the dialog sends NEXT and quits. isAdPlaying blocks BackEvent while a
 * video plays. countEnable pauses the countdown during the video and resumes it if the video
 * fails.
 */
using UnityEngine;
using UnityEngine.UI;

public class EliteContinueDlg : MonoBehaviour {

    const string UNITY_AD_EDITOR = "rewardedVideoZone";
    const string UNITY_AD = "reward";
    public Button adButton;
	public float startDelay;
	public Image gaugeImage;
	public float waitDuration = 5.0f;
	private float leftTime;
    public GameObject goldCostButton;
    public GameObject costSlot;
    public DCCostControl continueCost;

    private bool isAdPlaying = false;

	private bool countEnable = false;

    void OnEnable()
    {
        if(DataClass.Instance == null)
            return;	
		// startDelay keeps the ratio at or above full for a while. With waitDuration 5 and
		// startDelay 1, leftTime starts at 6, so the ratio starts at 1.2 and falls below 1 only
		// after the first second.
		leftTime = waitDuration + startDelay;
        adButton.gameObject.SetActive(true);
        // Video readiness is checked only on enable. The button stays visible but disabled if no
        // video is ready at that moment.
        adButton.interactable = RewardVideoControl.IsReady();
        continueCost.Cost = DataClass.Instance.appData.eliteContinueCost;
        goldCostButton.SetActive(true);
        costSlot.SetActive(true);
		countEnable = true;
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

        // Only when ConsumeCost returns true does the player continue. Otherwise the
        // not-enough-credit popup opens and the countdown keeps running.
        if (userData.ConsumeCost(appData.eliteContinueCost))
        {
            DCUtility.soundPopAtOrigin("coin");

            DCAnimation.Stop(ToasterMessage.Instance.gameObject);
            DCAnimation.AddWaitAnim(ToasterMessage.Instance.gameObject, 0.5f, () => {
                ToasterMessage.Instance.SetSimpleMessage(Localization.Get("continue"));
            }, true, true);
            GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("CONTINUE");
            
            GPAnalyticsManager.Instance.SendEvent("inGame", "eliteContinue", "cost");
            
            // isAdPlaying is false on this path, so BackEvent sends NEXT after CONTINUE and closes the
            // dialog.
            BackEvent();
        }
        else
        {
            NotEnoughCredit.PopNotEnoughDig(appData.eliteContinueCost);
        }
    }

    public void ButtonAct_AD()
    {
    	isAdPlaying = true;
		countEnable = false;

        // Removing the handlers before adding them keeps a single subscription of each, even if
        // the button is pressed more than once.
        RewardVideoControl.OnADFailed.OnAction -= ADFailed;
        RewardVideoControl.OnADFinished.OnAction -= ADFinished;
        RewardVideoControl.OnADFailed.OnAction += ADFailed;
        RewardVideoControl.OnADFinished.OnAction += ADFinished;

        RewardVideoControl.ShowVideo();
    }

    /// <summary>
    /// The video path sends CONTINUE and kills the dialog directly, without the NEXT event that
    /// BackEvent sends on the paid path.
    /// </summary>
    private void ADFinished()
    {
    	isAdPlaying = false;

        RewardVideoControl.OnADFailed.OnAction -= ADFailed;
        RewardVideoControl.OnADFinished.OnAction -= ADFinished;
        
        DCAnimation.Stop(ToasterMessage.Instance.gameObject);
		DCAnimation.AddWaitAnim(ToasterMessage.Instance.gameObject, 0.5f, () => {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("continue"));
		}, true, true);
		GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("CONTINUE");
        
        GPAnalyticsManager.Instance.SendEvent("inGame", "eliteContinue", "-");
        
		GameObjectProvider.Instance.KillObject(gameObject);
    }

    private void ADFailed()
    {
        isAdPlaying = false;
		// The countdown resumes from where it stopped, because leftTime is not reset.
		countEnable = true;

        RewardVideoControl.OnADFailed.OnAction -= ADFailed;
        RewardVideoControl.OnADFinished.OnAction -= ADFinished;
    }
    
	public void BackEvent()
	{
		// While a video plays, back presses are ignored and cannot skip ahead.
		if(isAdPlaying)
			return;

		GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("NEXT");
		GameObjectProvider.Instance.QuitObject(gameObject);
	}

	void Update()
	{
		if(!countEnable)
            return;
         
        leftTime -= Time.deltaTime;
        gaugeImage.fillAmount = leftTime / waitDuration;
        if( leftTime <= 0.0f )
        {
			// countEnable is cleared first, so NEXT is sent only once even if Update runs again
			// before the object is gone.
			countEnable = false;
			GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("NEXT");
			GameObjectProvider.Instance.QuitObject(gameObject);
        }
	}
}
