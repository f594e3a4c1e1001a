/*
 * Shows the set number through the localized "setCount" format. currentSetCount counts from zero,
 * so the first set displays 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetInfo : MonoBehaviour {

    public Text setNumText;

    void OnEnable()
    {
        if (DataClass.Instance == null)
            return;
        UpdateUI();
    }

    void UpdateUI()
    {
        setNumText.text = string.Format(Localization.Get("setCount"), (DataClass.Instance.gameData.currentSetCount + 1));
    }
}
