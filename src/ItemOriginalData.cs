/*
 * Item table row, with a static dict of all rows keyed by id. The helpers filter that dict by
 * ItemType and pick one item by its position in the filtered list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class ItemOriginalData {
	public static Dictionary<string, ItemOriginalData> dict = new Dictionary<string, ItemOriginalData>();

	[XmlAttribute] public string id;
	[XmlAttribute] public string itemName;
	[XmlAttribute] public ItemType itemType;
	public DCCost standardCost;
	public List<ItemOptionData> itemOption = new List<ItemOptionData>();

	Sprite sprite;
	public Sprite itemSprite {
		// Built on first read and then reused for this entry; it carries only the id as its name.
		get {
			if (sprite == null)
				sprite = new Sprite { name = id };
			return sprite;
		}
	}

	// Items of one type in table order.
	public static List<ItemOriginalData> GetItemList (ItemType type) {
		List<ItemOriginalData> list = new List<ItemOriginalData>();
		foreach (ItemOriginalData item in dict.Values)
			if (item.itemType == type)
				list.Add(item);
		return list;
	}

	public static ItemOriginalData GetItemOriginalData (ItemType type, int index) {
		List<ItemOriginalData> list = GetItemList(type);
		// An out-of-range index gives null, e.g. index 3 when the type has three items.
		return index >= 0 && index < list.Count ? list[index] : null;
	}
}
