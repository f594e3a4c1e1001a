using UnityEngine;

public class CheckPlatform : MonoBehaviour {

    public GameObject googleTab, IOSTab;

	// Use this for initialization
	void Start () {
        TabSelect(0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void TabSelect(int tabIndex)
    {
        // 0 shows the Google tab; any other value shows the iOS tab.
        if (tabIndex == 0)
        {
            googleTab.SetActive(true);
            IOSTab.SetActive(false);
        }
        else
        {
            IOSTab.SetActive(true);
            googleTab.SetActive(false);
        }
    }
}
