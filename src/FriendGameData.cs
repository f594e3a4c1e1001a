/*
 * Saved settings of a friend match; movementFlag turns on moving targets.
 */
using System;

[Serializable]
public class FriendGameData {
	public string bgId = "bg01";
	public int targetType;
	public bool movementFlag;
	public int targetSize = 1;
	public int windStrength;
}
