/*
 * Shows one elite-target shot result. Init hides the slot for a negative score, or else fills the
 * score, multiplier and time texts. SetDisableTime has DCAnimation hide the slot later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreEliteSlot : MonoBehaviour
{
	public Text scoreText;
	public Text bonusText;
	public Text timeText;

	private void OnEnable()
	{
		DCAnimation.Stop(gameObject);
	}

	public void Init(int standardScore,int comboCount,float shotDuration)
	{
		DCAnimation.Stop(gameObject);

		if(standardScore < 0)
		{
			gameObject.SetActive(false);
			return;
		}
		else
		{
			gameObject.SetActive(true);
		}

		// The combo multiplier is capped to 1..5, and the time bonus falls as shots get slower.
		// For example, score 100 with combo 7 and 1.5 s gives 100*5*4 = 2000, shown as 100x5x4.
		int comboBonus = Mathf.Clamp(comboCount,1,5);

		int timeBonus = 1;
		if(shotDuration < 1f)
			timeBonus = 10;
		else if(shotDuration < 2f)
			timeBonus = 4;
		else if(shotDuration < 3f)
			timeBonus = 2;

		long totalScore = standardScore * comboBonus * timeBonus;

		scoreText.text = string.Format("+{0}",totalScore);
		string bonus = standardScore.ToString();
		if(comboBonus>1)
			bonus += string.Format("<color=#ffdd00><size=14>x</size>{0}</color>" , comboBonus);
		if(timeBonus>1)
			bonus += string.Format("<size=14>x</size>{0}" , timeBonus);
		bonusText.text = bonus;
		timeText.text = string.Format("{0:0.0}{1}",shotDuration, Localization.Get("sec"));
	}

	public void SetDisableTime(float time)
	{
		DCAnimation.AddWaitAnim(gameObject, time ,DisableSlot , false, true);
	}
	private void DisableSlot()
	{
		gameObject.SetActive(false);
	}
}
