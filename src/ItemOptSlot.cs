/*
 * Fills optText with an option's localized text, or leaves it blank when the option is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemOptSlot : MonoBehaviour {
	public Text optText;

	public void Init (ItemOptionData option) {
		optText.text = option == null ? string.Empty : option.GetOptString();
	}
}
