/*
 * When enabled, sends CANCEL to the assigned FSM if it is in the aim or aim-bonus state; otherwise
 * it does nothing.
 */
using UnityEngine;

public class PauseAndAimCancel : MonoBehaviour {
    public PlayMakerFSM fsm;

    void OnEnable() {
        if (fsm != null) {
            if (fsm.ActiveStateName == "aim" || fsm.ActiveStateName == "aim-bonus")
                fsm.SendEvent("CANCEL");
        }
    }
}
