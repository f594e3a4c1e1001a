/*
 * Rival table row kept in a static dict. faceSprite makes a Sprite named after id on first read
 * and keeps it for later reads.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class RivalOriginalData {
	public static Dictionary<string, RivalOriginalData> dict = new Dictionary<string, RivalOriginalData>();

	[XmlAttribute] public string id;
	[XmlAttribute] public string name;

	Sprite sprite;
	public Sprite faceSprite {
		get {
			if (sprite == null)
				sprite = new Sprite { name = id };
			return sprite;
		}
	}
}
