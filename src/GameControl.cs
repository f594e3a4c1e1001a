using UnityEngine;

/// <summary>
/// Title-scene control: its state machine, game time pause, and the character models.
/// </summary>
public class GameControl : MonoBehaviour {
	public static GameControl Instance;

	public PlayMakerFSM fsm;
	public Animator[] models;

	void Awake () {
		Instance = this;
	}

	public static void PauseGame () {
		Time.timeScale = 0f;
	}

	public static void ResumeGame () {
		Time.timeScale = 1f;
	}

	public void Animate1stModel (string stateName) {
		if (models != null && models.Length > 0 && models[0] != null)
			models[0].Play(stateName, -1, 0f);
	}
}
