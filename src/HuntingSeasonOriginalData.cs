/*
 * Table row for a hunting season, read from XML attributes. The static dict holds the rows, and
 * HuntingSeasonData.GetOriginal looks them up by seasonNumber. missionNumber is indexed by round
 * number, and distanceCurve converts the distance string anew on every read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class HuntingSeasonOriginalData {
	public static Dictionary<int, HuntingSeasonOriginalData> dict = new Dictionary<int, HuntingSeasonOriginalData>();

	[XmlAttribute] public int seasonNumber;
	[XmlAttribute] public int roundSize;
	[XmlAttribute] public int bonusRound = -1;
	[XmlAttribute] public int[] moveRounds = new int[0];
	[XmlAttribute] public int[] clearScore;
	[XmlAttribute] public int[] missionNumber;
	[XmlAttribute] public string distance;

	public AnimationCurve distanceCurve { get { return AppData.ToCurve(distance); } }
}
