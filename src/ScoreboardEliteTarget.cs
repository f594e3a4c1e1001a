/*
 * Drives the elite-target scoreboard display. While enabled, it listens for score and daily-best
 * changes from DataClass and redraws those texts, and Refresh redraws them on demand. PopBonus
 * uses scoreSlot as a ring indexed by the current shot count. It slides the newest result in and
 * moves the three before it back through ScoreSlotPosition 1 to 3, so that array needs at least
 * four entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardEliteTarget : MonoBehaviour
{
	public Text shotText;
	public Text scoreText;
	public Text bestScoreText;
	public GameObject comboAnchor;
	public Text comboCountText;

	public ScoreEliteSlot[] scoreSlot;
	public Vector3[] ScoreSlotPosition;
	public GameObject secondGameMarkObj;

	int oldCombo = 0;

	private void OnEnable()
	{
		// With no DataClass instance nothing is subscribed, and OnDisable skips unsubscribing in
		// the same way.
		if( DataClass.Instance == null )
			return;
        DataClass.Instance.userData.eliteTargetGameData.OnDailyBestScoreChange.OnAction += UpdateBestScoreUI;
		DataClass.Instance.gameData.OnEliteTargetScoreChange.OnAction += UpdateScoreUI;
		// Draws the current values at once instead of waiting for the next change event.
		UpdateScoreUI(DataClass.Instance.gameData.EliteTargetScore);
		UpdateBestScoreUI(DataClass.Instance.userData.eliteTargetGameData.DailyBestScore);
		UpdateShotCount();
		HideBonus();
	}

	private void OnDisable()
	{
		if( DataClass.Instance == null )
			return;
		DataClass.Instance.userData.eliteTargetGameData.OnDailyBestScoreChange.OnAction -= UpdateBestScoreUI;
		DataClass.Instance.gameData.OnEliteTargetScoreChange.OnAction -= UpdateScoreUI;
	}

	public void Refresh()
	{
		UpdateScoreUI(DataClass.Instance.gameData.EliteTargetScore);
		UpdateBestScoreUI(DataClass.Instance.userData.eliteTargetGameData.DailyBestScore);
		UpdateShotCount();
	}

	void UpdateScoreUI(int score)
	{
		scoreText.text = score.ToString();
	}

	void UpdateBestScoreUI(int score)
	{
		bestScoreText.text = score.ToString();
	}

	public void UpdateShotCount()
	{
		secondGameMarkObj.SetActive(DataClass.Instance.gameData.gameContinueCount > 0);
		// Shows the count plus one, so a count of 0 reads as shot 1.
		shotText.text = (DataClass.Instance.gameData.currentShotCount+1).ToString();
	}

	public void PopBonus(int standardScore, int comboCount, int comboBonus, float shotTime, int timeBonus)
	{
		int selectedIdx = DCUtility.CircularModInt(DataClass.Instance.gameData.currentShotCount, scoreSlot.Length);
		scoreSlot[selectedIdx].Init(standardScore, comboCount, shotTime);
		GameObject selectedObj = scoreSlot[selectedIdx].gameObject;

		// As last sibling, the new result draws on top of the older slots. It starts 20 units
		// below position 0 at 1.5 scale and settles there at scale 1 over 0.2 s.
		selectedObj.transform.SetAsLastSibling();

		selectedObj.transform.GetChild(0).localScale = Vector3.one * 1.5f;
		selectedObj.transform.localPosition = ScoreSlotPosition[0] + new Vector3(0f,-20f,0f);

		iTween.MoveTo(selectedObj, iTween.Hash("islocal", true,"position", ScoreSlotPosition[0], "time", 0.2f, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo(selectedObj.transform.GetChild(0).gameObject, iTween.Hash("islocal",true,"scale",Vector3.one,"time",0.2f,"easetype",iTween.EaseType.easeInCirc));
		
		// The previous two results step back to positions 1 and 2, shrinking to 0.9 and 0.8. Slots
		// that are still hidden are skipped.
		selectedObj = scoreSlot[DCUtility.CircularModInt(DataClass.Instance.gameData.currentShotCount-1, scoreSlot.Length)].gameObject;
		if(selectedObj.activeSelf)
		{
			iTween.MoveTo(selectedObj, iTween.Hash("islocal", true,"position", ScoreSlotPosition[1], "time", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.ScaleTo(selectedObj.transform.GetChild(0).gameObject, iTween.Hash("islocal",true,"scale",Vector3.one * 0.9f,"time",0.2f));
		}

		selectedObj = scoreSlot[DCUtility.CircularModInt(DataClass.Instance.gameData.currentShotCount-2, scoreSlot.Length)].gameObject;
		if(selectedObj.activeSelf)
		{
			iTween.MoveTo(selectedObj, iTween.Hash("islocal", true,"position", ScoreSlotPosition[2], "time", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.ScaleTo(selectedObj.transform.GetChild(0).gameObject, iTween.Hash("islocal",true,"scale",Vector3.one * 0.8f,"time",0.2f));
		}
		
		// The result from three shots back is hidden after the 0.2 s move. As first sibling it
		// draws behind the others while it shrinks to zero at position 3.
		selectedObj = scoreSlot[DCUtility.CircularModInt(DataClass.Instance.gameData.currentShotCount-3, scoreSlot.Length)].gameObject;
		scoreSlot[DCUtility.CircularModInt(DataClass.Instance.gameData.currentShotCount-3, scoreSlot.Length)].SetDisableTime(0.2f);

		selectedObj.transform.SetAsFirstSibling();

		if(selectedObj.activeSelf)
		{
			iTween.MoveTo(selectedObj, iTween.Hash("islocal", true,"position", ScoreSlotPosition[3], "time", 0.2f, "easetype", iTween.EaseType.linear));
			iTween.ScaleTo(selectedObj.transform.GetChild(0).gameObject, iTween.Hash("islocal",true,"scale",Vector3.zero,"time",0.2f,"easetype",iTween.EaseType.easeInCirc));
		}

		// Turning the anchor off first makes an already visible anchor get disabled and enabled
		// again, so its enable-time behaviour restarts on each pop. A combo of 0 leaves it hidden.
		comboAnchor.SetActive(false);
		comboAnchor.SetActive(comboCount >= 1);
		comboCountText.text = string.Format("{0}",comboCount);
	}

	public void HideBonus()
	{
		comboAnchor.SetActive(false);
		// Init with -1 hides each slot through its negative-score rule.
		for(int i = 0; i < scoreSlot.Length; ++ i)
			scoreSlot[i].Init(-1, 0, 0f);
	}
}
