/*
 * On enable, shows the zero-based currentRoundNum plus one, so 0 shows as 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundNum : MonoBehaviour {
    public Text roundText;

    void OnEnable() {
        if (DataClass.Instance == null)
            return;

        roundText.text = string.Format("{0}", DataClass.Instance.gameData.currentRoundNum + 1);
    }
}
