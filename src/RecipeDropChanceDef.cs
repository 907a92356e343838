/*
 * Serializable pairing of a treasure chest type with its drop chance.
 */
using System;

[Serializable]
public class RecipeDropChanceDef {
	public TreasureChestType type;
	public float chance;
}
