/*
 * On enable, shows the set score as it stood before the last set's points, along with which side
 * gained them. UpdateScore then shows the current totals. Winner 0 is a draw worth +1 each, 1
 * gives the player +2, and 2 gives the rival +2.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetResult : DCAnimateClose {

    public Text setScoreText;
    public Text playerAddScoreText;
    public Text rivalAddScoreText;

    void OnEnable()
    {
        if (DataClass.Instance == null)
            return;
        UpdateUI();
    }

    void UpdateUI()
    {
        GameData gameData = DataClass.Instance.gameData;
        switch (DataClass.Instance.gameData.GetDualSetWinner())
        { 
            case 0:
                // After a draw that left the player at 3 and the rival at 2, this shows "2 : 1"
                // with +1 on both sides. Any other winner value leaves all three texts unchanged.
                setScoreText.text = string.Format("{0} : {1}", gameData.playerData.setScore - 1, gameData.rivalData.setScore - 1);
                playerAddScoreText.text = "+1";
                rivalAddScoreText.text = "+1";
                break;
            case 1:
                setScoreText.text = string.Format("{0} : {1}", gameData.playerData.setScore - 2, gameData.rivalData.setScore);
                playerAddScoreText.text = "+2";
                rivalAddScoreText.text = string.Empty;
                break;
            case 2:
                setScoreText.text = string.Format("{0} : {1}", gameData.playerData.setScore, gameData.rivalData.setScore - 2);
                playerAddScoreText.text = string.Empty;
                rivalAddScoreText.text = "+2";
                break;
        }
    }

    public void UpdateScore()
    {
        GameData gameData = DataClass.Instance.gameData;
        setScoreText.text = string.Format("{0} : {1}", gameData.playerData.setScore, gameData.rivalData.setScore);
    }
}
