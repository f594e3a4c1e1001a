using System;
using System.Xml.Serialization;

// Two curves of "time:value" keys; RangeEvaluate picks a random value between them.
[Serializable]
public class RangeCurve {
	[XmlAttribute] public string min;
	[XmlAttribute] public string max;

	public float RangeEvaluate (float time) {
		return UnityEngine.Random.Range(AppData.ToCurve(min).Evaluate(time), AppData.ToCurve(max).Evaluate(time));
	}
}
