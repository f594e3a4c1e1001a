/*
 * Moves a target's anchor along horizontal and vertical curves over time, scaled by depth and by
 * per-round size and speed curves. On enable it subscribes to arrow-fire events, picks a random
 * start time and sets the first position. StartMove lets Update advance time, and each arrow fire
 * stops the motion until StartMove is called again.
 */
using UnityEngine;
using System;

[Serializable]
public class TargetMoveStat
{
	public AnimationCurve targetDistance;
	public AnimationCurve verticalAnimSizePerRound;
	public AnimationCurve speedPerRound;
}	
public class TargetMover : MonoBehaviour {
	public AnimationCurve horizonMoveCurve;
	public AnimationCurve verticalMoveCurve;
	public Transform moveAnchor;
	
	protected float horMultiplier;
	protected float verMultiplier;
	protected float speedMultiplier;
	protected float currentTime;
	bool isStart;
	
	void OnEnable()
	{
		if(DataClass.Instance == null)
			return;
		DataClass.Instance.gameData.OnArrowFire.OnAction += ArrowFire;
        UpdateMultiplier();
        currentTime = UnityEngine.Random.Range(0f, 100f);
        UpdateTargetPos(currentTime);
	}
	
	public virtual void UpdateTargetPos(float time)
	{
		float xPos = horizonMoveCurve.Evaluate(time * speedMultiplier) * horMultiplier;
		float yPos = verticalMoveCurve.Evaluate(time * speedMultiplier) * verMultiplier;
		
		moveAnchor.localPosition = new Vector3(xPos, yPos, 0);
	}
	
	public void StartMove()
	{
		isStart = true;
	}
	
	void UpdateMultiplier()
	{
		GameData gameData = DataClass.Instance.gameData;
		TargetMoveStat targetMoveStat = DataClass.Instance.GetTargetMoveStat();
		
		// Depth 35 gives 3.5; anything nearer than 10 stays at 1, and anything beyond 100 stays at
		// 10.
		horMultiplier = Mathf.Clamp(transform.position.z / 10, 1.0f, 10f);
		verMultiplier = targetMoveStat.verticalAnimSizePerRound.Evaluate(gameData.currentRoundNum);
		speedMultiplier = targetMoveStat.speedPerRound.Evaluate(gameData.currentRoundNum);
	}
	
	void OnDisable()
	{
		if(DataClass.Instance == null)
			return;
		// Unsubscribing here keeps a disabled mover from reacting to fire events.
		DataClass.Instance.gameData.OnArrowFire.OnAction -= ArrowFire;
	}
	
	void ArrowFire()
	{
		isStart = false;
	}

	
	void Update () 
	{
		if(!isStart)
			return;
		
		currentTime += Time.deltaTime;
		
		UpdateTargetPos(currentTime);
	}
}
