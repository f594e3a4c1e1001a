using UnityEngine;
using System.Linq;

public static class DCUtility {
	// There is no sound system: the sounds are only logged.
	public static void soundPop (GameObject obj, string soundName = "pop") {
		DCLog.Log("sound " + soundName);
	}

	public static void soundPopAtOrigin (string soundName, bool oneShot = true) {
		DCLog.Log("sound " + soundName);
	}

	/// <summary>
	/// value mod modulo in 0..modulo-1, also for negative values (-1 mod 5 is 4).
	/// </summary>
	public static int CircularModInt (int value, int modulo) {
		return (value % modulo + modulo) % modulo;
	}

	/// <summary>
	/// Each score's block is the number of distinct higher scores: 0 is first place, and ties share
	/// a block, e.g. {5, 9, 9, 2} gives {1, 0, 0, 2}.
	/// </summary>
	public static int[] GetRankBlock (int[] scores) {
		return scores.Select(s => scores.Where(o => o > s).Distinct().Count()).ToArray();
	}

	/// <summary>
	/// "mm:ss" in whole minutes and seconds; a negative span shows "00:00".
	/// </summary>
	public static string GetTimeString (System.TimeSpan span) {
		if (span < System.TimeSpan.Zero)
			span = System.TimeSpan.Zero;
		return string.Format("{0:00}:{1:00}", (int)span.TotalMinutes, span.Seconds);
	}

	/// <summary>
	/// Unclamped: below a gives less than 0, past b more than 1; 0 when a equals b.
	/// </summary>
	public static double InverseLerpDouble (double a, double b, double value) {
		return a == b ? 0 : (value - a) / (b - a);
	}

	/// <summary>
	/// Short form with K, M or B, e.g. 1500 is "1.5K" with oneDecimal, "1K" without.
	/// </summary>
	public static string intToSimple (int value, bool oneDecimal) {
		string[] units = { "", "K", "M", "B" };
		double scaled = value;
		int unitIndex = 0;
		while (System.Math.Abs(scaled) >= 1000 && unitIndex < 3) {
			scaled /= 1000;
			unitIndex++;
		}
		scaled = oneDecimal ? System.Math.Truncate(scaled * 10) / 10 : System.Math.Truncate(scaled);
		return scaled.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + units[unitIndex];
	}

	/// <summary>
	/// resetLocal puts the child at the parent's origin; otherwise it keeps its world place.
	/// </summary>
	public static void setToChild (GameObject child, GameObject parent, bool resetLocal) {
		setToChild(child, parent, Vector3.zero, Quaternion.identity, Vector3.one, resetLocal);
	}

	public static void setToChild (GameObject child, GameObject parent, Vector3 localPos, Quaternion localRot, Vector3 localScale, bool resetLocal) {
		Transform t = child.transform;
		t.SetParent(parent.transform, !resetLocal);
		if (resetLocal) {
			t.localPosition = localPos;
			t.localRotation = localRot;
			t.localScale = localScale;
		}
	}
}
