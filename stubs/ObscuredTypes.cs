// Stand-in for the Anti-Cheat Toolkit's obscured value types (CodeStage.AntiCheat.ObscuredTypes); a plain stand-in that stores the value as is.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes {
	[Serializable]
	public struct ObscuredInt : IFormattable {
		/// <summary>
		/// Holds the number as is in a public field, so saves and memory show it plainly; the
		/// Anti-Cheat Toolkit's ObscuredInt keeps it encrypted with a crypto key and can alert its
		/// cheating detector.
		/// </summary>
		public int value;
		public static implicit operator ObscuredInt (int v) { return new ObscuredInt { value = v }; }
		public static implicit operator int (ObscuredInt o) { return o.value; }
		public static ObscuredInt operator ++ (ObscuredInt o) { return o.value + 1; }
		public static ObscuredInt operator -- (ObscuredInt o) { return o.value - 1; }
		public override string ToString () { return value.ToString(); }
		public string ToString (string format) { return value.ToString(format); }
		public string ToString (string format, IFormatProvider p) { return value.ToString(format, p); }
		public override bool Equals (object o) { return o is ObscuredInt x && x.value == value; }
		public override int GetHashCode () { return value.GetHashCode(); }
	}

	[Serializable]
	public struct ObscuredFloat {
		/// <summary>
		/// Also stored plainly, and unlike the toolkit's ObscuredFloat this one has no ToString
		/// that takes a format provider.
		/// </summary>
		public float value;
		public static implicit operator ObscuredFloat (float v) { return new ObscuredFloat { value = v }; }
		public static implicit operator float (ObscuredFloat o) { return o.value; }
		public static ObscuredFloat operator ++ (ObscuredFloat o) { return o.value + 1; }
		public static ObscuredFloat operator -- (ObscuredFloat o) { return o.value - 1; }
		public override string ToString () { return value.ToString(); }
		public string ToString (string format) { return value.ToString(format); }
		public override bool Equals (object o) { return o is ObscuredFloat x && x.value.Equals(value); }
		public override int GetHashCode () { return value.GetHashCode(); }
	}

	[Serializable]
	public struct ObscuredBool {
		/// <summary>
		/// Also stored plainly; the toolkit's ObscuredBool hides the value behind an encrypted
		/// number.
		/// </summary>
		public bool value;
		public static implicit operator ObscuredBool (bool v) { return new ObscuredBool { value = v }; }
		public static implicit operator bool (ObscuredBool o) { return o.value; }
		public override string ToString () { return value.ToString(); }
		public override bool Equals (object o) { return o is ObscuredBool x && x.value == value; }
		public override int GetHashCode () { return value.GetHashCode(); }
	}
}
