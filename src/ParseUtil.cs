/*
 * Parses simple comma- and plus-separated text into numbers; malformed input throws from int.Parse
 * or float.Parse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ParseUtil
{

    public static List<int> ParseIntList(string text)
    {
        var parsed = text.Split(",".ToCharArray());
        var result = new List<int>();

        foreach (var item in parsed)
        {
            result.Add(int.Parse(item));
        }
        return result;
    }

    public static void ParseHP(string hp, ref int baseHP, ref float hpPerLevel)
    {
        // 450 + 4x
        hp = hp.Replace(" ", String.Empty);
        var parsed = hp.Split("+".ToCharArray());

        var baseHPStr = parsed[0];
        var perLevelHPStr = parsed[1];

        // Drops the trailing variable letter, so "450 + 4x" yields baseHP 450 and hpPerLevel 4.
        // Text without a "+" fails on parsed[1].
        perLevelHPStr = perLevelHPStr.Substring(0, perLevelHPStr.Length - 1);
        baseHP = int.Parse(baseHPStr);
        hpPerLevel = float.Parse(perLevelHPStr);
    }
}
