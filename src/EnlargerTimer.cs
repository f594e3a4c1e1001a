/*
 * Tracks the big-target bonus by storing its start and end times in userData as OLE Automation
 * dates, so the timer follows the wall clock rather than game time. While state is Updated, Update
 * polls progress every updateInterval seconds. It raises OnTimerUpdate, then OnTimerComplete once
 * progress reaches 1 or drops below -0.1. Instance is the last object to run Awake, and other
 * scripts set state back to Idle through it.
 */
using UnityEngine;

[System.Serializable]
public enum TimerState
{
    Idle = 0,
    Updated,
    Complete,
}

public class EnlargerTimer : MonoBehaviour {

    public static EnlargerTimer Instance;

    public float updateInterval;
    private float updateTime;
    [HideInNormalInspector]
    public TimerState state = TimerState.Idle;

    public DCAction OnTimerStart;
    public DCAction<float> OnTimerUpdate;
    public DCAction OnTimerComplete;
    public DCAction OnTimerExit;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        if (DataClass.Instance == null)
            return;
        InitTimer();
    }


    public void StartTimer(int addMinute)
    {
        UserData userData = DataClass.Instance.userData;

        // ToOADate counts days as a double, so one minute is about 0.000694.
        userData.startEnlargerBonusTime = System.DateTime.Now.ToOADate();
        userData.endEnlargerBonusTime = System.DateTime.Now.AddMinutes(addMinute).ToOADate();

        state  = TimerState.Updated;
        // The first progress tick comes one interval after the start.
        updateTime = Time.time + updateInterval;

        OnTimerStart.doAction();
    }

    public void ExitTimer()
    {
        state = TimerState.Idle;
        OnTimerExit.doAction();
    }

    public void TimeSkipTimer()
    {
        UserData userData = DataClass.Instance.userData;

        userData.endEnlargerBonusTime = System.DateTime.Now.ToOADate();
        // A zero updateTime makes the next Update tick at once, which sees progress at 1 or more
        // and completes.
        updateTime = 0f;
    }

    public System.TimeSpan GetLeftTime()
    {
        UserData userData = DataClass.Instance.userData;

        return (System.DateTime.FromOADate(userData.endEnlargerBonusTime) - System.DateTime.Now);
    }

    public float GetTimerProgress()
    {
        UserData userData = DataClass.Instance.userData;

        return (float)DCUtility.InverseLerpDouble(userData.startEnlargerBonusTime, userData.endEnlargerBonusTime, System.DateTime.Now.ToOADate());
    }

    private void InitTimer()
    {
        UserData userData = DataClass.Instance.userData;

        // The timer is treated as finished when progress is done, when the clock reads earlier
        // than the stored start, or when the start time is zero, the value the gauge writes on
        // completion.
        if (GetTimerProgress() >= 1.0f || System.DateTime.Now < System.DateTime.FromOADate(userData.startEnlargerBonusTime) || userData.startEnlargerBonusTime == 0.0)
        {
            state = TimerState.Complete;
        }
        else
        {
            state = TimerState.Updated;
            // A zero updateTime forces a progress tick on the next frame.
            updateTime = 0f;
        }
    }

    void Update()
    {
        if (state != TimerState.Updated)
            return;

        if (Time.time > updateTime)
        {
            updateTime = Time.time + updateInterval;

            OnTimerUpdate.doAction(GetTimerProgress());
            // The check below -0.1 catches a clock that now reads before the stored start.
            if (GetTimerProgress() >= 1.0f || GetTimerProgress() < -0.1f)
            {
                OnTimerComplete.doAction();
                state = TimerState.Complete;
            }
        }
    }
}
