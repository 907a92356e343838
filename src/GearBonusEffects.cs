/*
 * Describes the stat bonuses a piece of gear grants and converts between them and text. Parse
 * reads a comma-separated effect list, matches each lowercased entry against keyword checks in a
 * fixed order, and fills the fields, storing percentages as fractions. GetResistance and
 * GetPenetration search those lists, and GetBonusDescription turns the fields back into localized
 * display lines. Objects built by Parse have every list non-null, and the lookup and description
 * methods iterate the lists without null checks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public class GearBonusEffects
{

	/// <summary>
	/// A flat number from ParseFirstNumber, so "+2 initiative" gives 2. The description shows it
	/// only when it is negative.
	/// </summary>
	public float initiative;

	/// <summary>
	/// The percent fields hold fractions, so "+5% crit chance" parses to 0.05.
	/// </summary>
	public float critChance;

	/// <summary>
	/// Filled by "crit multiplier" or "crit damage" entries, which are matched before plain "crit".
	/// It is described only when positive.
	/// </summary>
	public float critMultiplier;

	public float dodgeChance;

	/// <summary>
	/// Filled by "enemy dodge" entries, which are checked before the plain "dodge" branch so they
	/// don't land in dodgeChance.
	/// </summary>
	public float enemyDodgeChance;

	public float soulPowerAccumulation;

	/// <summary>
	/// A flat amount, matched before the "soul energy" branch that fills soulPowerAccumulation.
	/// </summary>
	public float initialSoulEnergy;

	/// <summary>
	/// Damage types the gear adds. They come from "bonus damage is ...", "... bonus damage" and
	/// "damage bonus is ..." entries, or from the fixed poison-and-shadow entry.
	/// </summary>
	public List<DamageType> damageTypes;

	// Skills cooldown recovery reduction
	public float skillRecoveryReduction;

	// Bonus (if positive) or penalty (if negative) on skills cooldown
	public float skillFasterCooldowns;

	public float skillFasterCooldownsForParty;

	/// <summary>
	/// Flat health from ParseFirstNumber, and the only value TotalPropertyValue reports.
	/// </summary>
	public float health;

	/// <summary>
	/// Holds one entry per parsed resistance, armor or plain element effect. Several entries of one
	/// type are all kept, but GetResistance returns only the first.
	/// </summary>
	public List<DamageTypeBonus> resistances;

	/** Penetration stat */
	public List<DamageTypeBonus> penetration;

	/// <summary>
	/// Set by any entry containing "fortified"; no number is read.
	/// </summary>
	public bool fortified;

	/// <summary>
	/// HP per regeneration period, which may be negative, followed by the period length. A tick
	/// count of 1 or less is described as every turn.
	/// </summary>
	public int regenerationHP;
	public int regenerationTicks;

	/// <summary>
	/// Percent damage bonuses per element, added by AddElementEffect for entries whose text
	/// contains "damage".
	/// </summary>
	public List<DamageTypeBonus> damageTypeBonusPercents;

	/// <summary>
	/// Skill codes from entries tagged "(passive)" or "(attack)". Only the passive ones appear in
	/// the description.
	/// </summary>
	public List<SkillCode> passiveSkills;

	public List<SkillCode> attackSkills;

	/// <summary>
	/// Starts true, and only a "cannot heal" or "cannot use healing abilities" entry clears it.
	/// </summary>
	public bool canCastHeal = true;

	/// <summary>
	/// A linear search that returns the first matching entry's value, or 0 when no entry matches.
	/// </summary>
	public float GetResistance(DamageType damageType)
	{
		foreach(DamageTypeBonus item in resistances)
		{
			if(item.damageType == damageType)
			{
				return item.value;
			}
		}
		return 0;
	}

	/// <summary>
	/// The same first-match lookup over penetration. Parse only ever adds Physical here.
	/// </summary>
	public float GetPenetration(DamageType damageType)
	{
		foreach(DamageTypeBonus item in penetration)
		{
			if(item.damageType == damageType)
			{
				return item.value;
			}
		}
		return 0;
	}

	/// <summary>
	/// Parses the first space-separated token, so "+12 initiative" gives 12. There is no catch, so
	/// an unparsable token throws out of Parse.
	/// </summary>
	private static float ParseFirstNumber(string data)
	{
		string[] parts = data.Split(" ".ToCharArray());
		return float.Parse(parts[0]);
	}

	/// <summary>
	/// Strips "%" from the first token and divides by 100, so "+15% fire damage" gives 0.15. On
	/// failure it returns defaultValue. The -10000 sentinel means no usable default and also logs
	/// an error, so a failed parse with it stores -10000 in the field.
	/// </summary>
	private static float ParseFirstPercent(string data, float defaultValue = -10000)
	{
		string[] parts = data.Split(" ".ToCharArray());
		string part1 = parts[0].Replace("%", string.Empty);
		try
		{
			return float.Parse(part1) / 100.0f;
		}
		catch(Exception)
		{
			if(defaultValue == -10000)
			{
				Debug.LogError("Parse failed " + data);
			}
			Debug.LogWarning("Value not found " + data + " => default " + defaultValue);
			return defaultValue;
		}
	}

	/// <summary>
	/// Each entry is trimmed, lowercased and handled by the first branch whose keywords it
	/// contains, so branch order decides the meaning. Longer phrases such as "armor penetration",
	/// "enemy dodge", "crit damage", "initial soul energy" and "lightning" must stay ahead of the
	/// shorter keywords they contain. Unmatched entries only log an error.
	/// </summary>
	public static GearBonusEffects Parse(string data)
	{
		GearBonusEffects bonusEffects = new GearBonusEffects();
		bonusEffects.damageTypes = new List<DamageType>();
		bonusEffects.resistances = new List<DamageTypeBonus>();
		bonusEffects.damageTypeBonusPercents = new List<DamageTypeBonus>();
		bonusEffects.penetration = new List<DamageTypeBonus>();
		bonusEffects.passiveSkills = new List<SkillCode>();
		bonusEffects.attackSkills = new List<SkillCode>();
		// Shared across entries: a resistance or armor entry without a readable percent reuses the
		// last parsed one. In "+10% fire resistance, cold resistance", cold also gets 0.10. A
		// failure before any percent has been parsed logs an error and stores -10000.
		float resistanceFactor = -10000;

		string[] effects = data.Split(",".ToCharArray());
		foreach(string effect in effects)
		{
			string trimEffect = effect.Trim().ToLower();
			// Skips empty pieces, such as the one left by a trailing comma.
			if(trimEffect.Length == 0)
			{
				continue;
			}

			if(trimEffect.Contains("armor penetration") || trimEffect.Contains("armour penetration"))
			{
				DamageTypeBonus dtb = new DamageTypeBonus();
				dtb.damageType = DamageType.Physical;
				dtb.value = ParseFirstPercent(trimEffect, -10000);
				bonusEffects.penetration.Add(dtb);
			}
			else if(trimEffect.Contains("enemy dodge"))
			{
				bonusEffects.enemyDodgeChance = ParseFirstPercent(trimEffect, -10000);
			}
			else if(trimEffect.Contains("damage bonus is applied twice"))
			{
				// Dropped here, before the "damage bonus is" branch below can try to read "applied
				// twice" as a damage type.
				continue;
			}
			else if(trimEffect.Contains("initiative"))
			{
				bonusEffects.initiative = ParseFirstNumber(trimEffect);
			}
			else if(trimEffect.Contains("crit multiplier") || trimEffect.Contains("crit damage multiplier") || trimEffect.Contains("crit damage"))
			{
				bonusEffects.critMultiplier = ParseFirstPercent(trimEffect, -10000);
			}
			else if(trimEffect.Contains("fortified"))
			{
				// Checked ahead of the "crit" branch because fortified text can mention crits, as
				// in "fortified (immune to crits)".
				bonusEffects.fortified = true;
			}
			else if(trimEffect.Contains("crit chance") || trimEffect.Contains("crit"))
			{
				// Every remaining entry containing "crit" lands here, so its first token must be
				// the percent.
				bonusEffects.critChance = ParseFirstPercent(trimEffect, -10000);
			}
			else if(trimEffect.Contains("dodge chance") || trimEffect.Contains("dodge"))
			{
				bonusEffects.dodgeChance = ParseFirstPercent(trimEffect, -10000);
			}
			else if(trimEffect.Contains("bonus damage is"))
			{
				// Assumes the entry starts with the phrase. It takes the rest, drops the word
				// "type" and parses what remains, so "bonus damage is fire type" gives "fire".
				string damageTypePart = trimEffect.Substring("bonus damage is ".Length);
				damageTypePart = damageTypePart.Replace("type", string.Empty);
				damageTypePart = damageTypePart.Trim();

				DamageType damageType = DamageTypeParser.Parse(damageTypePart);
				bonusEffects.damageTypes.Add(damageType);
			}
			else if(trimEffect.Contains("bonus damage"))
			{
				// Here the type is the first word, so "fire bonus damage" gives "fire".
				string[] parts = trimEffect.Split(" ".ToCharArray());
				string damageTypePart = parts[0];

				damageTypePart = damageTypePart.Replace("type", string.Empty);
				damageTypePart = damageTypePart.Trim();

				DamageType damageType = DamageTypeParser.Parse(damageTypePart);
				bonusEffects.damageTypes.Add(damageType);
			}
			else if(trimEffect.Contains("damage bonus is"))
			{
				string damageTypePart = trimEffect.Substring("damage bonus is ".Length);
				damageTypePart = damageTypePart.Replace("type", string.Empty);
				damageTypePart = damageTypePart.Trim();

				DamageType damageType = DamageTypeParser.Parse(damageTypePart);
				bonusEffects.damageTypes.Add(damageType);
			}
			else if(trimEffect.Contains("recovery reduction"))
			{
				Debug.LogError("Not used anymore");
				bonusEffects.skillRecoveryReduction = ParseFirstNumber(trimEffect);
			}
			else if(trimEffect.Contains("faster cooldowns") || trimEffect.Contains("slower cooldowns"))
			{
				// Slower cooldowns are stored as negative values, so "10% slower cooldowns" gives
				// -0.10.
				bonusEffects.skillFasterCooldowns = ParseFirstPercent(trimEffect, -10000) * (trimEffect.Contains("slower cooldowns") ? -1 : 1);
			}
			else if(trimEffect.Contains("cooldown for party"))
			{
				bonusEffects.skillFasterCooldownsForParty = ParseFirstPercent(trimEffect, -10000);
			}
			else if(trimEffect.Contains("resistance") || trimEffect.Contains("resist") || trimEffect.Contains("resists"))
			{
				// Falls back to the previous resistanceFactor when the first token isn't a
				// percent.
				resistanceFactor = ParseFirstPercent(trimEffect, resistanceFactor);

				string[] parts = trimEffect.Split(" ".ToCharArray());
				// With three words, as in "+15% fire resistance", the type is the middle word.
				// Otherwise it is the first word, as in "cold resistance", which relies on the
				// carried-over percent.
				string resistanceType = parts.Length == 3 ? parts[1] : parts[0];

				// Entries of more than three words are accepted only for the one exact
				// lightning-and-fire text, which adds two entries with the same factor.
				if(parts.Length > 3)
				{
					//means single "Lightning and Fire" type
					if(trimEffect == "+15% lightning and fire resistance")
					{
						bonusEffects.resistances.Add(DamageTypeBonus.Create(DamageType.Lightning, resistanceFactor));
						bonusEffects.resistances.Add(DamageTypeBonus.Create(DamageType.Fire, resistanceFactor));
					}
					else
					{
						Debug.LogError("Invalid syntax " + trimEffect);
					}

				}
				else
				{
					DamageType damageType = DamageTypeParser.Parse(resistanceType);
					bonusEffects.resistances.Add(DamageTypeBonus.Create(damageType, resistanceFactor));
				}
			}
			else if(trimEffect.Contains("health"))
			{
				bonusEffects.health = ParseFirstNumber(trimEffect);
			}
			else if(trimEffect.Contains("poison and shadow type"))
			{
				// Must stay ahead of the single "poison" and "shadow" branches, which would
				// otherwise read this entry as a one-element percent.
				bonusEffects.damageTypes.Add(DamageType.Poison);
				bonusEffects.damageTypes.Add(DamageType.Shadow);
			}
			else if(trimEffect.Contains("initial soul energy"))
			{
				bonusEffects.initialSoulEnergy = ParseFirstNumber(trimEffect);
			}
			else if(trimEffect.Contains("soul power accumulation") || trimEffect.Contains("soul energy"))
			{
				bonusEffects.soulPowerAccumulation = ParseFirstPercent(trimEffect, -10000);
			}
			else if(trimEffect.Contains("armour") || trimEffect.Contains("armor"))
			{
				resistanceFactor = ParseFirstPercent(trimEffect, resistanceFactor);
				// Armor counts as physical resistance and shares the carried-over resistanceFactor
				// with the resistance branch.
				bonusEffects.resistances.Add(DamageTypeBonus.Create(DamageType.Physical, resistanceFactor));
			}
			else if(trimEffect.Contains("fire"))
			{
				// AddElementEffect files the element's percent as either a damage bonus or a
				// resistance.
				AddElementEffect(bonusEffects, trimEffect, DamageType.Fire);
			}
			else if(trimEffect.Contains("ice"))
			{
				AddElementEffect(bonusEffects, trimEffect, DamageType.Cold);
			}
			else if(trimEffect.Contains("lightning"))
			{
				AddElementEffect(bonusEffects, trimEffect, DamageType.Lightning);
			}
			else if(trimEffect.Contains("poison"))
			{
				AddElementEffect(bonusEffects, trimEffect, DamageType.Poison);
			}
			else if(trimEffect.Contains("shadow"))
			{
				AddElementEffect(bonusEffects, trimEffect, DamageType.Shadow);
			}
			else if(trimEffect.Contains("light"))
			{
				// Reached only by entries without "lightning", because that word contains "light"
				// and is tested above.
				AddElementEffect(bonusEffects, trimEffect, DamageType.Light);
			}
			else if(trimEffect.Contains("stun"))
			{
				AddElementEffect(bonusEffects, trimEffect, DamageType.Stun);
			}
			else if(trimEffect.Contains("some attack"))
			{
				// Recognised but ignored, so it doesn't reach the error log.
				continue;
			}
			else if(trimEffect.Contains("regeneration per"))
			{
				// Expects "<hp> ... per <n> ticks". "+5 hp regeneration per 2 ticks" loses its "+"
				// and yields 5 HP, then the text between "per" and "ticks" trims to 2. An entry
				// without "ticks" makes Substring throw.
				trimEffect = trimEffect.Replace("+", string.Empty);
				bonusEffects.regenerationHP = (int)ParseFirstNumber(trimEffect); 
				string afterPer = trimEffect.Substring(trimEffect.IndexOf("per") + 3);
				int turnsIdx = afterPer.IndexOf("ticks");
				afterPer = afterPer.Substring(0, turnsIdx);
				afterPer = afterPer.Trim();
				bonusEffects.regenerationTicks = int.Parse(afterPer);
			}
			else if(trimEffect.Contains("(passive)"))
			{
				// After the tag is removed, the rest of the entry must be a code that
				// SkillCodeParser accepts.
				string passiveSkillCode = trimEffect.Replace("(passive)", string.Empty).Trim();
				bonusEffects.passiveSkills.Add(SkillCodeParser.Parse(passiveSkillCode));
			}
			else if(trimEffect.Contains("(attack)"))
			{
				string attackSkillCode = trimEffect.Replace("(attack)", string.Empty).Trim();
				bonusEffects.attackSkills.Add(SkillCodeParser.Parse(attackSkillCode));
			}
			else if(trimEffect.Contains("cannot heal") || trimEffect.Contains("cannot use healing abilities"))
			{
				bonusEffects.canCastHeal = false;
			}
			else
			{
				UnityEngine.Debug.LogError("Invalid bonus: " + trimEffect);
			}

		}
		return bonusEffects;
	}

	/// <summary>
	/// Reads the first percent. Text containing "damage" becomes a damage bonus for the element,
	/// and anything else becomes a resistance, so "+10% fire" counts as fire resistance.
	/// </summary>
	private static void AddElementEffect(GearBonusEffects bonusEffects, string trimEffect, DamageType damageType)
	{
		float percent = 0;

		percent = ParseFirstPercent(trimEffect, -10000);

		if(trimEffect.Contains("damage"))
		{
			bonusEffects.damageTypeBonusPercents.Add(DamageTypeBonus.Create(damageType, percent));
		}
		else
		{
			bonusEffects.resistances.Add(DamageTypeBonus.Create(damageType, percent));
		}
	}

	/// <summary>
	/// Removes "+" from localized text when the value is negative, so a "+[Value]" template filled
	/// with -5% shows "-5%" instead of "+-5%".
	/// </summary>
	private string NegativeFix(float value, string msg)
	{
		if(value < 0)
		{
			return msg.Replace("+", string.Empty);
		}
		return msg;
	}

	/// <summary>
	/// Prepends "+" to the text for positive values; only enemyDodgeChance uses it.
	/// </summary>
	private string PositiveFix(float value, string msg)
	{
		if(value > 0)
		{
			return "+" + msg;
		}
		return msg;
	}

	/// <summary>
	/// Builds one localized line per non-default field in a fixed order and joins them with
	/// newlines. Some fields show only for one sign: initiative when negative, crit multiplier and
	/// cooldown for party when positive. Fractions render through "0%" or "0.0%", so 0.15 shows as
	/// 15%.
	/// </summary>
	public string GetBonusDescription(int level)
	{
		List<string> upgradeDescription = new List<string>();

		Localization localization = Localization.Instance;
		if(initiative < 0)
		{
			upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.Initiative", "Value", initiative.ToString("N1")));
		}
		if(critChance != 0)
		{
			upgradeDescription.Add(NegativeFix(critChance, localization.GetFormatedText("Heroes.GearBonus.CritChance", "Value", critChance.ToString("0.0%"))));
		}
		if(critMultiplier > 0)
		{
			upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.CritDamage", "Value", critMultiplier.ToString("0%")));
		}
		if(dodgeChance != 0)
		{
			upgradeDescription.Add(NegativeFix(dodgeChance, localization.GetFormatedText("Heroes.GearBonus.Dodge", "Value", dodgeChance.ToString("0.0%"))));
		}

		if(enemyDodgeChance != 0)
		{
			upgradeDescription.Add(PositiveFix(enemyDodgeChance, localization.GetFormatedText("Heroes.GearBonus.EnemyDodgeChance", "Value", enemyDodgeChance.ToString("0.0%"))));
		}

		if(soulPowerAccumulation != 0)
		{
			upgradeDescription.Add(NegativeFix(soulPowerAccumulation, localization.GetFormatedText("Heroes.GearBonus.SoulEnergy", "Value", soulPowerAccumulation.ToString("0%"))));
		}
		if(initialSoulEnergy != 0)
		{
			upgradeDescription.Add(NegativeFix(initialSoulEnergy, localization.GetFormatedText("Heroes.GearBonus.InitialSoulEnergy", "Value", initialSoulEnergy.ToString("N0"))));
		}
		if(skillRecoveryReduction > 0)
		{
			upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.SkillRecoveryReduction", "Value", skillRecoveryReduction.ToString("N1")));
		}
		if(skillFasterCooldowns > 0)
		{
			upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.SkillFasterCooldowns", "Value", skillFasterCooldowns.ToString("0%")));
		}
		// Negative values use the slower-cooldowns key and are negated, so -0.10 shows as 10%.
		if(skillFasterCooldowns < 0)
		{
			upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.SkillSlowerCooldowns", "Value", (-skillFasterCooldowns).ToString("0%")));
		}
		if(skillFasterCooldownsForParty > 0)
		{
			upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.skillFasterCooldownsForParty",
			                                                    "+[Value] Cooldown for Party",
			                                                    "Value", skillFasterCooldownsForParty.ToString("0%")));
		}
		if(health != 0)
		{
			upgradeDescription.Add(NegativeFix(health, localization.GetFormatedText("Heroes.GearBonus.Health", "Value", health.ToString("N0"))));
		}

		foreach(DamageTypeBonus item in resistances)
		{
			string resistanceText = localization.GetFormatedText("Heroes.GearBonus.Resistance",
			                                                     new string[] { "Value", "Resistance" },
			                                                     new string[] { item.value.ToString("0%"), DamageTypeParser.FormatResistance(item.damageType) });
			// The same sign handling as NegativeFix, done inline.
			if(item.value < 0)
			{
				resistanceText = resistanceText.Replace("+", string.Empty);
			}
			upgradeDescription.Add(resistanceText);
		}

		foreach(DamageType dmgType in damageTypes)
		{
			upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.DamageType",
			                                                    "DamageType", 
			                                                    DamageTypeUtil.DamageTypeToString(dmgType)));
		}

		foreach(DamageTypeBonus item in penetration)
		{
			upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.Penetration",
			                                                    new string[] { "Value", "Resistance" },
			                                                    new string[] { item.value.ToString("0%"), DamageTypeParser.FormatResistance(item.damageType) }));
		}
		foreach(DamageTypeBonus dmgBonus in damageTypeBonusPercents)
		{
			upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.BonusDamage",
			                                                    "+[Value] [DamageType] Damage",
			                                                    new string[] { "Value", "DamageType" },
			                                                    new string[] {  dmgBonus.value.ToString("0%"), 
				DamageTypeUtil.DamageTypeToString(dmgBonus.damageType) }));
		}
		// Runs only for nonzero HP. A tick count above 1 picks the every-N-turns texts; otherwise
		// the every-turn texts are used.
		if(regenerationHP > 0 || regenerationHP < 0)
		{
			if(regenerationTicks > 1)
			{
				// Negative HP uses the negative key only when the localization has it, and
				// otherwise falls back to the regen key.
				if(regenerationHP > 0 || !localization.HasKey("Heroes.GearBonus.NegativeHPRegenTurns"))
				{
					upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.HPRegenTurns",
					                                                    "Regen [HP] HP every [Turns] turns",
					                                                    new string[] { "HP", "Turns" },
					                                                    new string[] { regenerationHP.ToString("N0"), regenerationTicks.ToString("N0") }));
				}
				else
				{
					upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.NegativeHPRegenTurns",
					                                                    "[HP] HP every [Turns] turns",
					                                                    new string[] { "HP", "Turns" },
					                                                    new string[] { regenerationHP.ToString("N0"), regenerationTicks.ToString("N0") }));
				}
			}
			else
			{
				if(regenerationHP > 0 || !localization.HasKey("Heroes.GearBonus.NegativeHPRegen"))
				{
					upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.HPRegen",
					                                                    "Regen [HP] HP every turn",
					                                                    "HP", 
					                                                    regenerationHP.ToString("N0")));
				}
				else
				{
					upgradeDescription.Add(localization.GetFormatedText("Heroes.GearBonus.NegativeHPRegen",
					                                                    "[HP] HP every turn",
					                                                    "HP",
					                                                    regenerationHP.ToString("N0")));
				}
			}
		}
		if(fortified)
		{
			upgradeDescription.Add(localization.GetText("Heroes.GearBonus.Fortified", "Fortified (Immune to crits)"));
		}
		if(!canCastHeal)
		{
			upgradeDescription.Add(localization.GetText("Heroes.GearBonus.CannotCastHeal", "Cannot Use Healing Abilities"));
		}

		if(passiveSkills.Count > 0)
		{
			foreach(SkillCode passiveSkillCode in passiveSkills)
			{
				// Looks up each passive skill's definition to show its name; attack skills are not
				// listed.
				SkillAsset passiveSkill = DataAsset.Instance.def.GetSkill(passiveSkillCode);

				upgradeDescription.Add(passiveSkill.SkillName);
			}
		}

		return string.Join("\n", upgradeDescription.ToArray());
	}

	/// <summary>
	/// Only Health maps to a field; every other property returns 0.
	/// </summary>
	public float TotalPropertyValue(BuffPropertyType armorProperty)
	{
		switch(armorProperty)
		{
		case BuffPropertyType.Health:
			return health;
		}

		return 0;
	}
}
