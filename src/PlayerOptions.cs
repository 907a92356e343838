/*
 * Serializable player setting: whether combat actions are shown.
 */
using System;

[Serializable]
public class PlayerOptions
{
	public bool showCombatActions;
}
