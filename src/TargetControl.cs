/*
 * Scores a hit on a round target by its distance from the centre, as a fraction of the
 * centre-to-edge span set by endPoint, and can produce a random point at such a fraction.
 */
using UnityEngine;

public class TargetControl : MonoBehaviour {
	
	public Transform endPoint;
	float distance;

	public virtual void DoOnEnable(){}
	
	void OnEnable()
	{
        DoOnEnable();
		distance = Vector3.Distance(transform.position, endPoint.position);
	}
	
	public virtual float GetDistance(Vector2 hit)
	{
		// Example: a hit 0.5 units from centre with endPoint 2 units away gives 0.25.
		return Vector2.Distance(hit, transform.position) / Vector2.Distance(transform.position, endPoint.position);
	}
	
	public virtual int GetScore(Vector2 hit)
	{
		return ScoreData.GetScoreByDist(GetDistance(hit), 10);
	}
	
	public Vector3 GetRandScorePos(float dist)
	{
		Vector3 randPos = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0).normalized;
		
		return transform.position + randPos * dist * Vector2.Distance(transform.position, endPoint.position);
	}
}
