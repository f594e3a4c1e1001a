using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a cost: the amount in amountText and the kind as tab (int)type of typeTab (free, gold, dia,
/// notAvailable).
/// </summary>
public class DCCostControl : MonoBehaviour {
	public Text amountText;
	public DCTab typeTab;

	public DCCost Cost {
		set {
			if (amountText != null)
				amountText.text = value.amount.ToString("N0");
			if (typeTab != null)
				typeTab.TabSelect((int)value.type);
		}
	}
}
