using System;
using System.Xml.Serialization;

// type 0: a round score of goal or more, 1: goal bull's-eyes, 2: goal points or more with every arrow.
[Serializable]
public class MissionData {
	[XmlAttribute] public int type;
	[XmlAttribute] public int goal;
	[XmlAttribute] public bool isClear;

	public string GetMissionDesc () {
		return string.Format(Localization.Get("mission" + type), goal);
	}
}
