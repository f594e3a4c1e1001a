/*
 * An item bonus; its text formats the key "opt"+type, e.g. "optRange", with amount.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class ItemOptionData {
	[XmlAttribute] public ItemOptionType type;
	[XmlAttribute] public float amount;

	public string GetOptString () {
		return string.Format(Localization.Get("opt" + type), amount);
	}
}
