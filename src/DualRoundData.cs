/*
 * Saved progress of one duel round.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class DualRoundData {
	public int roundNumber;
	public ObscuredBool isUnlocked;
	public ObscuredInt currentLevel;
	public ObscuredInt winNumber;
	public ObscuredInt bestScore;

	/// <summary>
	/// Parameterless constructor for XmlSerializer.
	/// </summary>
	public DualRoundData () {
	}

	public DualRoundData (int roundNumber, DualSeasonData season) {
		this.roundNumber = roundNumber;
		// Only round 0 of an unlocked season starts open.
		isUnlocked = roundNumber == 0 && season.isUnlock;
	}
}
