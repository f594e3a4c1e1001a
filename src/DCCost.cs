using System;
using System.Xml.Serialization;

[Serializable]
public class DCCost {
	[XmlAttribute] public DCCostType type;
	[XmlAttribute] public int amount;

	// rate is the share taken off, e.g. 0.3 makes 100 gold cost 70.
	public DCCost GetSaleCost (float rate) {
		return new DCCost { type = type, amount = (int)Math.Round(amount * (1.0 - rate)) };
	}
}
