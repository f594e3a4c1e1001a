/*
 * Deserializes the game tables from the GameData text resource. It then turns the curve key
 * strings into AnimationCurves and refills each table type's static dictionary: items, backgrounds
 * and rivals are keyed by id, and seasons by seasonNumber. DataClass.Awake calls Load once, and
 * the season and rival lookups in DataClass and GameData need those dictionaries filled first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using UnityEngine;

// The game tables, read from Resources/GameData.xml.
[Serializable]
public class AppData {
	public DCCost[] attRewardList;
	public DCCost bigTargetBonusCost;
	public DCCost eliteContinueCost;
	public DCCost arrowRefillCost;
	public GoldItemData[] goldItemData;
	[XmlAttribute] public float dcRate;
	[XmlAttribute] public float[] scoreBonusByLevel;
	[XmlAttribute] public int[] reqWinPerLevel;
	[XmlAttribute] public string scalePerDist;
	[XmlAttribute] public string eliteScalePerShotCount;
	[XmlAttribute] public string moveVertical;
	[XmlAttribute] public string moveSpeed;
	public List<ItemOriginalData> item;
	public List<BGOriginalData> bg;
	public List<RivalOriginalData> rival;
	public List<SingleSeasonOrigianlData> singleSeason;
	public List<DualSeasonOriginalData> dualSeason;
	public List<HuntingSeasonOriginalData> huntingSeason;

	/// <summary>
	/// These are not read from the XML: Load builds them from the matching key strings.
	/// </summary>
	[XmlIgnore] public AnimationCurve targetScalePerDist;
	[XmlIgnore] public AnimationCurve eliteTargetScalePerShotCount;
	[XmlIgnore] public TargetMoveStat targetMoveStat;

	public static AppData Load () {
		TextAsset text = Resources.Load<TextAsset>("GameData");
		AppData data = (AppData)new XmlSerializer(typeof(AppData)).Deserialize(new System.IO.StringReader(text.text));
		// Each key string must be present, since ToCurve splits it.
		data.targetScalePerDist = ToCurve(data.scalePerDist);
		data.eliteTargetScalePerShotCount = ToCurve(data.eliteScalePerShotCount);
		data.targetMoveStat = new TargetMoveStat { verticalAnimSizePerRound = ToCurve(data.moveVertical), speedPerRound = ToCurve(data.moveSpeed) };
		// Clearing first lets Load run again; a duplicate id within one table still makes Add
		// throw.
		ItemOriginalData.dict.Clear();
		foreach (ItemOriginalData o in data.item) ItemOriginalData.dict.Add(o.id, o);
		BGOriginalData.dict.Clear();
		foreach (BGOriginalData o in data.bg) BGOriginalData.dict.Add(o.id, o);
		RivalOriginalData.dict.Clear();
		foreach (RivalOriginalData o in data.rival) RivalOriginalData.dict.Add(o.id, o);
		SingleSeasonOrigianlData.dict.Clear();
		// Seasons are keyed by seasonNumber, the value GameData.currentSeasonNum looks up.
		foreach (SingleSeasonOrigianlData o in data.singleSeason) SingleSeasonOrigianlData.dict.Add(o.seasonNumber, o);
		DualSeasonOriginalData.dict.Clear();
		foreach (DualSeasonOriginalData o in data.dualSeason) DualSeasonOriginalData.dict.Add(o.seasonNumber, o);
		HuntingSeasonOriginalData.dict.Clear();
		foreach (HuntingSeasonOriginalData o in data.huntingSeason) HuntingSeasonOriginalData.dict.Add(o.seasonNumber, o);
		return data;
	}

	// A curve from "time:value" keys, e.g. "0:20 5:40".
	public static AnimationCurve ToCurve (string keys) {
		List<Keyframe> frames = new List<Keyframe>();
		// Empty entries are dropped, so double spaces between keys are harmless; an empty string
		// yields a curve with no keys.
		foreach (string key in keys.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
			string[] tv = key.Split(':');
			// Invariant culture reads "0.5" as a half on any locale; a key without a colon throws.
			frames.Add(new Keyframe(float.Parse(tv[0], CultureInfo.InvariantCulture), float.Parse(tv[1], CultureInfo.InvariantCulture)));
		}
		return new AnimationCurve(frames.ToArray());
	}
}
