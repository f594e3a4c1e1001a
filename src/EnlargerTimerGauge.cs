/*
 * Shows the bonus time left while the timer is Updated, and otherwise a button that opens
 * "enlargerBonusDlg". OnEnable first matches the UI to the current timer state, then subscribes to
 * four timer events, and OnDisable removes the same four. TimerComplete also clears the stored
 * times and sets the timer to Idle, so a finished or exited bonus is fully reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnlargerTimerGauge : MonoBehaviour {

    public GameObject timerAnchor;
    public Text leftTimeText;
    public GameObject getBonusButton;

    void OnEnable()
    {
        // Without a timer instance no handlers are added, and OnDisable has none to remove.
        if (EnlargerTimer.Instance == null)
            return;

        getBonusButton.SetActive(false);

        // Idle and Complete both show the bonus button, and Updated shows the countdown.
        switch (EnlargerTimer.Instance.state)
        {
            case TimerState.Idle:
                TimerComplete();
                break;
            case TimerState.Updated:
                TimerStart();
                break;
            case TimerState.Complete:
                TimerComplete();
                break;
        }

        EnlargerTimer.Instance.OnTimerStart.OnAction += TimerStart;
        EnlargerTimer.Instance.OnTimerUpdate.OnAction += TimerUpdate;
        EnlargerTimer.Instance.OnTimerExit.OnAction += TimerComplete;
        EnlargerTimer.Instance.OnTimerComplete.OnAction += TimerComplete;
    }

    void OnDisable()
    {
        if (EnlargerTimer.Instance == null)
            return;

        EnlargerTimer.Instance.OnTimerStart.OnAction -= TimerStart;
        EnlargerTimer.Instance.OnTimerUpdate.OnAction -= TimerUpdate;
        EnlargerTimer.Instance.OnTimerExit.OnAction -= TimerComplete;
        EnlargerTimer.Instance.OnTimerComplete.OnAction -= TimerComplete;
    }

    void TimerStart()
    {
        getBonusButton.SetActive(false);
        timerAnchor.SetActive(true);
        leftTimeText.text = DCUtility.GetTimeString(EnlargerTimer.Instance.GetLeftTime());
    }

    /// <summary>
    /// The progress value is unused. The text is rebuilt from the end time on each tick.
    /// </summary>
    void TimerUpdate(float progress)
    {
        leftTimeText.text = DCUtility.GetTimeString(EnlargerTimer.Instance.GetLeftTime());
    }

    void TimerComplete()
    {
        UserData userData = DataClass.Instance.userData;

        timerAnchor.SetActive(false);
        getBonusButton.SetActive(true);

        // A zero start time is what InitTimer treats as finished, so re-enabling the timer keeps
        // it Complete.
        userData.startEnlargerBonusTime = userData.endEnlargerBonusTime = 0f;
        // Setting Idle stops EnlargerTimer.Update from polling.
        EnlargerTimer.Instance.state = TimerState.Idle;
    }

    public void ButtonAct_ActiveBonus()
    {
        GameObjectProvider.Instance.StartupObject("enlargerBonusDlg");
    }
}
