/*
 * One reward bracket, held in a reward event's milestone or complete list.
 */
using System;

[Serializable]
public class SKUEventRewardBracket
{
	public float threshold;
}
