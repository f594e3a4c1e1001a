/*
 * Sends eventName to a PlayMaker FSM found by fsmObjName, to the assigned fsmObj, or to both when
 * both are set.
 */
using UnityEngine;

public class BackEventAct : MonoBehaviour {

	private void BackEvent()
	{
		if(!string.IsNullOrEmpty(fsmObjName)){
			PlayMakerFSM fsm = GameObjectProvider.Instance.GetFSM(fsmObjName);
			fsm.SendEvent(eventName);
		}
		
		if(fsmObj != null)
		{
			fsmObj.SendEvent(eventName);
		}
	}

	public PlayMakerFSM fsmObj;
	public string fsmObjName;
	public string eventName;
}
