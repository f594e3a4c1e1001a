/*
 * Records each shot's distance from the centre, turns distances into 0–10 point scores plus an
 * optional bonus point, and adds each set's total to a running total. ResetScore must run first
 * because it creates the lists that SetScore appends to. OnScoreChange must be assigned before
 * SetScore or ResetScore is called, since both invoke it. Subclasses override the virtual methods
 * to store scores instead of distances.
 */
using System;
using System.Collections.Generic;


using System.Xml.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;



[Serializable]
public class ScoreData
{
    [NonSerialized]
    public DCAction OnScoreChange;

    public ObscuredInt setFullCount;
    public List<ObscuredFloat> distList;
    public List<ObscuredInt> bonusScoreList;
    public ObscuredInt setScore;
    public ObscuredInt allSetTotalScore;
    public ObscuredBool isBonusStarted;
    public ObscuredInt bullsEyeCount;




    //Data To score

    public static int GetScoreByDist(float dist,int bullsEyeScore = 10)
    {
        if (dist < 0.05f)
            return bullsEyeScore;

        // Each 0.1 of distance costs one point: 0.37 floors to 3, giving 7, and a distance of 1.0
        // or more clamps to 0.
        return (int)Mathf.Clamp(10 - Mathf.Floor(dist * 10), 0, 10);
    }



    public virtual void SetScore(float dist)
    {
        distList.Add(dist);
        if(dist<0.05f)
        {
            bullsEyeCount++;
        }
        bonusScoreList.Add(isBonusStarted?1:0);
        OnScoreChange.doAction();
    }

    public virtual int GetScore(int shotCount,int bullsEyeScore = 10)
    {
        if (shotCount < distList.Count)
            return GetScoreByDist(distList[shotCount],bullsEyeScore) + bonusScoreList[shotCount];
        else
            return -1;
    }

    public float GetDist(int shotCount)
    {
        if (shotCount < distList.Count)
            return distList[shotCount];
        else
            return 2.0f;
    }

    public virtual int GetTotalScore(int bullsEyeScore = 10)
    {
        int score = 0;
        for (int i = 0; i < distList.Count; i++)
        {
            int shotScore = GetScore(i,bullsEyeScore);
            if (shotScore > 0)
                score += shotScore;
        }

        return score;
    }

    public virtual void ResetScore(int fullCount,bool clearSetScore = false)
    {
        setFullCount = fullCount;
        distList = new List<ObscuredFloat>();
        bonusScoreList = new List<ObscuredInt>();
        // Without clearSetScore, the set score, running total, bonus state and bullseye count
        // carry over into the new set.
        if (clearSetScore)
        {
            setScore = 0;
            allSetTotalScore = 0;
            isBonusStarted = false;
            bullsEyeCount=0;
        }
        OnScoreChange.doAction();
    }

    public void UpdateAllSetTotalScore(int bullsEyeScore = 12)
    {
        // This default is 12, while the other methods default to 10.
        allSetTotalScore = allSetTotalScore + GetTotalScore(bullsEyeScore);
    }
}
