/*
 * Serializable purchase records. The anti-cheat Obscured types keep state, gold, cost and bonus
 * obscured in memory.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class IABItem {
    public string GPItemID;
    public string IOSItemID;

    [HideInNormalInspector]
    public ObscuredInt state;
}

[System.Serializable]
public class GoldItemData : IABItem {   
    public ObscuredInt gold;
    public ObscuredFloat cost;
    public ObscuredInt bonus;
}
