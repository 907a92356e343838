/*
 * Splits a non-negative value into amount integer shares that differ by at most one, larger shares
 * first: 10 over 3 gives 4, 3, 3.
 */
using UnityEngine;

public class MathUtil
{
    public static int[] DivideIntOverAmount(int value, int amount)
    {
        int[] divided = new int[amount];
        for (int i = 0; i < amount; i++)
        {
            divided[i] = value / amount;
        }
        for (int i = 0; i < value % amount; i++)
        {
            divided[i]++;
        }

        return divided;
    }
}
