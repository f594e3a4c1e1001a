/*
 * A duel season's table entry: round count, moving-target rounds, the rival id for each round and
 * a distance curve.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class DualSeasonOriginalData {
	public static Dictionary<int, DualSeasonOriginalData> dict = new Dictionary<int, DualSeasonOriginalData>();

	[XmlAttribute] public int seasonNumber;
	[XmlAttribute] public int roundSize;
	[XmlAttribute] public int[] moveRounds = new int[0];
	[XmlAttribute] public string[] rivalId;
	[XmlAttribute] public string distance;

	/// <summary>
	/// The curve is parsed again on every read; nothing is cached.
	/// </summary>
	public AnimationCurve distanceCurve { get { return AppData.ToCurve(distance); } }
}
