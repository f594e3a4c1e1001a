using UnityEngine;

/// <summary>
/// Tab group: shows tab i and hides the others; -1 hides all. The tabs are the tabs array, or the
/// children when the array is empty.
/// </summary>
public class DCTab : MonoBehaviour {
	public GameObject[] tabs;

	public int tabLength {
		get { return Tabs().Length; }
	}

	GameObject[] Tabs () {
		if (tabs != null && tabs.Length > 0)
			return tabs;
		GameObject[] children = new GameObject[transform.childCount];
		for (int i = 0; i < children.Length; i++)
			children[i] = transform.GetChild(i).gameObject;
		return children;
	}

	public void TabSelect (int index) {
		GameObject[] t = Tabs();
		for (int i = 0; i < t.Length; i++)
			t[i].SetActive(i == index);
	}
}
