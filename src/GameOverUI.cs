using UnityEngine;

/// <summary>
/// Holds no behaviour; only the attached object carries meaning.
/// </summary>
public class GameOverUI : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
