/*
 * Keeps whole per-shot scores in scoreList instead of distances, reusing the base bonus list and
 * bullseye counter. ResetScore must run before SetScore because it creates scoreList and the base
 * lists. A score of 14 or more also counts as a bullseye for the current hunting round.
 */
using System;
using System.Collections.Generic;


using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;


[Serializable]
public class ScoreAnimalData : ScoreData
{
    public  List<ObscuredInt> scoreList;

    public ScoreAnimalData()
    {

    }

    public override int GetScore(int shotCount,int bullsEyeScore = 10)
    {
        if (shotCount < scoreList.Count)
        {
            // The bonus flag adds one point, so a score of 8 taken during a bonus returns 9. A
            // shot index past the recorded shots returns -1.
            return scoreList[shotCount] + bonusScoreList[shotCount];
        }
        else
        {
            return -1;
        }
    }

    public override void ResetScore(int fullCount,bool clearSetScore = false)
    {
       
        scoreList = new List<ObscuredInt>();
        base.ResetScore(fullCount,clearSetScore);
    }

    public override void SetScore(float score)
    {
		// The cast truncates, so 13.9 is stored as 13 and stays below the bullseye threshold of
		// 14.
		scoreList.Add((int)score);
        if(score >=14)
        {
            bullsEyeCount++;
            DataClass.Instance.gameData.currentHuntingRound.lastBullseyeCount = bullsEyeCount;
        }
        bonusScoreList.Add(isBonusStarted?1:0);
        OnScoreChange.doAction();
    }

    public override int GetTotalScore(int bullsEyeScore = 10)
    {
        int score = 0;
        // Only the raw scores are summed here, so the bonus points that GetScore adds are not
        // counted.
        for (int i = 0; i < scoreList.Count; i++)
        {
            score += scoreList[i];
        }

        return score;
    }
}
