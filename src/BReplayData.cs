/*
 * Holds replay data that is written and read with BinaryWriter and BinaryReader. Read must consume
 * fields in exactly the order Write produced them. BReplayTurn stores both players' turns as two
 * separate blocks and pairs them again by index when reading.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;


[Serializable]
public class BReplayGameData
{
    public List<StageDef> stages;
    public string userName;
    public int keeperLevel;

    public BReplayGameData()
    {

    }

    /// <summary>
    /// Adds up the level of every unit in every stage; with no stages or no units it returns 0.
    /// </summary>
    public int CalcTotalLevelForAllStages()
    {
        int totalUnitsLevel = 0;
        foreach (var stage in this.stages)
        {
            foreach (var unit in stage.units)
            {
                totalUnitsLevel += unit.level;
            }
        }
        return totalUnitsLevel;
    }

    /// <summary>
    /// Field order is user name, keeper level, stage count, then each stage; Read depends on this
    /// exact order.
    /// </summary>
    public void Write(BinaryWriter wr)
    {
        wr.Write(userName);
        wr.Write(keeperLevel);
        wr.Write(stages.Count);
        for (int i = 0; i < stages.Count; i++)
        {
            stages[i].Write(wr);
        }
    }

    /// <summary>
    /// Mirrors Write, and the stage count read here decides how many StageDef records are consumed
    /// from the stream.
    /// </summary>
    public static BReplayGameData Read(BinaryReader br)
    {
        var model = new BReplayGameData();
        model.userName = br.ReadString();
        model.keeperLevel = br.ReadInt32();
        int stages_count = br.ReadInt32();
        model.stages = new List<StageDef>();
        for (int i = 0; i < stages_count; i++)
        {
            model.stages.Add(StageDef.Read(br));
        }
        return model;
    }
}

public class BReplayTurn
{
    public const bool optimizedData = false;

    public BTurnData p1Turn;
    public BTurnData p2Turn;

    /// <summary>
    /// The turns are split by player, and all player one data is written before any player two
    /// data, rather than interleaved turn by turn.
    /// </summary>
    public static void OptimizedWrite(BinaryWriter writer, List<BReplayTurn> turns)
    {
        var p1Turns = new List<BTurnData>();
        var p2Turns = new List<BTurnData>();
        foreach (var turn in turns)
        {
            p1Turns.Add(turn.p1Turn);
            p2Turns.Add(turn.p2Turn);
        }
        BTurnData.BasicWrite(writer, p1Turns);
        BTurnData.BasicWrite(writer, p2Turns);
    }

    /// <summary>
    /// Reads the two per-player blocks in the order OptimizedWrite produced them and rebuilds one
    /// BReplayTurn per index.
    /// </summary>
    public static List<BReplayTurn> OptimizedRead(BinaryReader reader)
    {
        var p1Turns = new List<BTurnData>();
        var p2Turns = new List<BTurnData>();
        var replayTurns = new List<BReplayTurn>();
        p1Turns = BTurnData.BasicRead(reader);
        p2Turns = BTurnData.BasicRead(reader);

        // Turns are paired by index after this check; only the turns that both sides hold are paired.
        if (p1Turns.Count != p2Turns.Count)
        {
            Debug.LogError("Invalid replay turn counts");
        }

        for (int i = 0; i < Mathf.Min(p1Turns.Count, p2Turns.Count); ++i)
        {
            var replayTurn = new BReplayTurn();
            replayTurn.p1Turn = p1Turns[i];
            replayTurn.p2Turn = p2Turns[i];
            replayTurns.Add(replayTurn);
        }
        return replayTurns;
    }
}
