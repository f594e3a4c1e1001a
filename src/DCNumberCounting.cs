/*
 * Writes an integer with group separators into the object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCNumberCounting : MonoBehaviour {
	public int Val {
		set { GetComponent<Text>().text = value.ToString("N0"); }
	}
}
