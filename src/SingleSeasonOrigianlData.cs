/*
 * Table row for a single-mode season. It is like the hunting row, but adds a wind RangeCurve and
 * mission templates as child elements, which SingleRoundData copies into each round. distanceCurve
 * converts the distance string on every read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class SingleSeasonOrigianlData {
	public static Dictionary<int, SingleSeasonOrigianlData> dict = new Dictionary<int, SingleSeasonOrigianlData>();

	[XmlAttribute] public int seasonNumber;
	[XmlAttribute] public int roundSize;
	[XmlAttribute] public int bonusRound = -1;
	[XmlAttribute] public int[] moveRounds = new int[0];
	[XmlAttribute] public int[] clearScore;
	[XmlAttribute] public string distance;
	public RangeCurve windCurve;
	public MissionData[] missions;

	public AnimationCurve distanceCurve { get { return AppData.ToCurve(distance); } }
}
