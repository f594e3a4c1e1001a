/*
 * A button sets the hit distance to its point value and sends SIMULESTART to the storyboard FSM.
 */
using UnityEngine;

public class SimuleUI : MonoBehaviour {
    public void ButtonAct_Simule(float point) {
        DataClass.Instance.gameData.currenHitDistance = point;
        GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("SIMULESTART");
    }
}
