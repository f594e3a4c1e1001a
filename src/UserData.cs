/*
 * A player's whole save: currencies, attendance, items and season records. NewPlayer builds a
 * fresh one and VersionMatch pads older saves to the current tables; both read the static item
 * dict and DataClass's appData. Costs are checked by IsExistCost before ConsumeCost deducts them,
 * and an item's state comes from the equipped and purchased id lists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class UserData {
	/// <summary>
	/// VersionMatch stamps this onto the save after padding it.
	/// </summary>
	public const int currentVersion = 4;

	[XmlIgnore] public DCAction<int> OnCoinNumChange;

	public int version = currentVersion;
	/// <summary>
	/// Written only through CoinNum in this class, so each change raises OnCoinNumChange with the
	/// new total.
	/// </summary>
	ObscuredInt coinNum;
	public int CoinNum {
		get { return coinNum; }
		set {
			coinNum = value;
			OnCoinNumChange.doAction(value);
		}
	}
	public int diaNum;
	public int attendanceCount;
	public bool[] attRewardGetTable = new bool[0];
	public double lastAttendanceDay;
	public List<string> purchasedItem = new List<string>();
	public List<string> currentEquippedItem = new List<string>();
	public FriendGameData friendGameData = new FriendGameData();
	public EliteTargetGameData eliteTargetGameData = new EliteTargetGameData();
	public RecordData recordData = new RecordData();
	public double startEnlargerBonusTime;
	public double endEnlargerBonusTime;

	// A new player: 500 coins and the free item of each type equipped.
	public static UserData NewPlayer () {
		UserData data = new UserData();
		data.CoinNum = 500;
		// Free items are equipped in dict order, so two free items of one type leave the later one
		// equipped.
		foreach (ItemOriginalData item in ItemOriginalData.dict.Values)
			if (item.standardCost.type == DCCostType.free)
				data.EquipItem(item.id);
		// Needs DataClass.Instance to exist, since VersionMatch reads its appData.
		data.VersionMatch();
		return data;
	}

	// Brings an older save up to the current version and tables: seasons and reward days added since.
	public void VersionMatch () {
		AppData appData = DataClass.Instance.appData;
		// Grows the reward table with false entries and appends only seasons past the saved
		// counts. For example, 3 saved seasons and 5 in the table adds seasons 3 and 4; nothing is
		// removed or rebuilt.
		if (attRewardGetTable.Length < appData.attRewardList.Length)
			Array.Resize(ref attRewardGetTable, appData.attRewardList.Length);
		for (int i = recordData.singleSeason.Count; i < appData.singleSeason.Count; i++)
			recordData.singleSeason.Add(new SingleSeasonData(appData.singleSeason[i]));
		for (int i = recordData.dualSeason.Count; i < appData.dualSeason.Count; i++)
			recordData.dualSeason.Add(new DualSeasonData(appData.dualSeason[i]));
		for (int i = recordData.huntingSeason.Count; i < appData.huntingSeason.Count; i++)
			recordData.huntingSeason.Add(new HuntingSeasonData(appData.huntingSeason[i]));
		version = currentVersion;
	}

	/// <summary>
	/// Free and any other cost type add nothing.
	/// </summary>
	public void AddCost (DCCost cost) {
		if (cost.type == DCCostType.gold)
			CoinNum += cost.amount;
		else if (cost.type == DCCostType.dia)
			diaNum += cost.amount;
	}

	/// <summary>
	/// Free always passes; any other cost type counts as unaffordable.
	/// </summary>
	public bool IsExistCost (DCCost cost) {
		switch (cost.type) {
			case DCCostType.free: return true;
			case DCCostType.gold: return CoinNum >= cost.amount;
			case DCCostType.dia: return diaNum >= cost.amount;
		}
		return false;
	}

	/// <summary>
	/// Checking first keeps either balance from going negative through this path; a free cost
	/// returns true and takes nothing.
	/// </summary>
	public bool ConsumeCost (DCCost cost) {
		if (!IsExistCost(cost))
			return false;
		if (cost.type == DCCostType.gold)
			CoinNum -= cost.amount;
		else if (cost.type == DCCostType.dia)
			diaNum -= cost.amount;
		return true;
	}

	// Replaces the equipped item of the same type.
	public void EquipItem (string itemId) {
		// The dict indexer throws for an unknown id, and ownership is not checked here.
		ItemOriginalData old = GetEquippedItem(ItemOriginalData.dict[itemId].itemType);
		if (old != null)
			currentEquippedItem.Remove(old.id);
		currentEquippedItem.Add(itemId);
	}

	/// <summary>
	/// The first match in list order wins; ids missing from the dict are skipped.
	/// </summary>
	public ItemOriginalData GetEquippedItem (ItemType type) {
		foreach (string id in currentEquippedItem) {
			ItemOriginalData item;
			if (ItemOriginalData.dict.TryGetValue(id, out item) && item.itemType == type)
				return item;
		}
		return null;
	}

	// 0 buyable, 1 equipped, 2 owned (bought or free) and not equipped.
	public int GetCurrentItemState (string itemId) {
		// Equipped is tested first, so an item that is both bought and equipped gives 1. An
		// unknown id that is not equipped makes the dict indexer throw.
		if (currentEquippedItem.Contains(itemId))
			return 1;
		if (purchasedItem.Contains(itemId) || ItemOriginalData.dict[itemId].standardCost.type == DCCostType.free)
			return 2;
		return 0;
	}

	// The sum of the equipped items' options of that type (amount 0 when none).
	public ItemOptionData GetFinalItemOptionAmount (ItemOptionType type) {
		// Returns a new object on each call; e.g. equipped Range options of 5 and 3 give amount 8.
		ItemOptionData sum = new ItemOptionData { type = type };
		foreach (string id in currentEquippedItem) {
			ItemOriginalData item;
			if (ItemOriginalData.dict.TryGetValue(id, out item))
				foreach (ItemOptionData opt in item.itemOption)
					if (opt.type == type)
						sum.amount += opt.amount;
		}
		return sum;
	}
}
