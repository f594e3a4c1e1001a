/*
 * A background's id and unlock condition from the game tables, with a sprite named after the id
 * made on demand.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class BGOriginalData {
	public static Dictionary<string, BGOriginalData> dict = new Dictionary<string, BGOriginalData>();

	[XmlAttribute] public string id;
	public UnlockCondition unlockCondition;

	/// <summary>
	/// Created on the first read of bgSprite and reused after that.
	/// </summary>
	Sprite sprite;
	public Sprite bgSprite {
		get {
			if (sprite == null)
				sprite = new Sprite { name = id };
			return sprite;
		}
	}
}
