using System;
using System.Xml.Serialization;

// Met once the single-mode season singleSeason is unlocked; unlockCost is the price to skip it.
[Serializable]
public class UnlockCondition {
	[XmlAttribute] public int singleSeason;
	public DCCost unlockCost;

	public string GetUnlockCondString () {
		return string.Format(Localization.Get("unlockCond"), singleSeason + 1);
	}
}
