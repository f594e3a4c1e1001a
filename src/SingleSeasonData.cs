/*
 * Holds one season's progress, built from its original data: unlock state, plus one round entry
 * per original round. Score sums round best scores; wind reads the original's curve.
 */
using System;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class SingleSeasonData
{
    public int seasonNumber;
    public ObscuredBool isUnlock;
    public List<SingleRoundData> roundInfo;

    public SingleSeasonData() { }

    public SingleSeasonData(SingleSeasonOrigianlData oData)
    {
        seasonNumber = oData.seasonNumber;
        // Only season 0 starts unlocked.
        isUnlock = seasonNumber == 0;

        roundInfo = new List<SingleRoundData>();
        for (int i = 0; i < oData.roundSize; i++)
            roundInfo.Add(new SingleRoundData(i, this));
    }

    public SingleSeasonOrigianlData GetOriginal()
    {
        return SingleSeasonOrigianlData.dict[seasonNumber];
    }

    public int GetSeasonScore()
    {
        if (roundInfo == null) return 0;

        int score = 0;
        for (int i = 0; i < roundInfo.Count; i++)
            score += roundInfo[i].bestScore;
        return score;
    }

    public float GetWindStrength(int roundNum)
    {
        float strength = GetOriginal().windCurve.RangeEvaluate(roundNum);
        // Truncates toward zero to one decimal, e.g. 2.37 becomes 2.3.
        strength = ((int)(strength * 10)) / 10f;
        // The integer Range excludes 2, so the sign is an even coin flip.
        return UnityEngine.Random.Range(0, 2) == 0 ? strength : -strength;
    }
}
