/*
 * Exercises the game's data layer against the shared data asset: gear bonus parsing and wording,
 * localized placeholder replacement, weapon classes, loot rolls, parser fallbacks, skill setting
 * rolls, combat formulas, and one popup that reads hero names from the data. Each test instance
 * resets the engine host and listens to Unity's log, so a test can require either no errors or an
 * exact, ordered list of error messages. Static definitions are reached through the Def shortcut.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

public class GameDataTests : IDisposable
{
	/// <summary>
	/// Error-level log messages from the current test, kept in arrival order so tests can compare
	/// the whole list with an expected sequence.
	/// </summary>
	readonly List<string> errors = new List<string>();

	/// <summary>
	/// xUnit builds a new instance for every test, so each test starts from a reset host with its
	/// own subscription and an empty error list.
	/// </summary>
	public GameDataTests()
	{
		EngineHost.Reset();
		Application.logMessageReceived += Log;
	}

	/// <summary>
	/// Unsubscribes before the reset, so log output produced while resetting is not collected into
	/// a list that is being thrown away.
	/// </summary>
	public void Dispose()
	{
		Application.logMessageReceived -= Log;
		EngineHost.Reset();
	}

	/// <summary>
	/// Warnings and ordinary logs are ignored, so only messages logged as errors can make an
	/// emptiness check fail.
	/// </summary>
	void Log(string message, string stack, LogType type)
	{
		if (type == LogType.Error)
		{
			errors.Add(message);
		}
	}

	/// <summary>
	/// Shortcut to the definitions held by the data asset singleton; every data lookup in these
	/// tests goes through it.
	/// </summary>
	static DataDefAsset Def
	{
		get { return DataAsset.Instance.def; }
	}

	[Fact]
	public void GearBonusesComeFromTheDataTextAndFromMixedText()
	{
		Armor armor = new Armor();
		armor.armorSetCode = ArmorSetCode.KnightPlate;
		armor.InitDataDef(Def.GetArmorSet(ArmorSetCode.KnightPlate));
		// The expected wording is a fixed sequence of lines, one bonus per line, joined with
		// newline characters and no trailing newline.
		Assert.Equal("+50 Health\n+20% Armor\nFortified (Immune to crits)\nLast Stand", armor.GetBonusDescription());
		Assert.Equal(50f, armor.TotalPropertyValue(BuffPropertyType.Health));
		Assert.Equal(0f, armor.TotalPropertyValue(BuffPropertyType.Damage));
		// The armor bonus is read as a fraction: the "+20% Armor" line above corresponds to 0.2
		// physical resistance.
		Assert.Equal(0.2f, armor.armorDef.bonusEffects.GetResistance(DamageType.Physical));
		Assert.Equal("Plate", armor.GetClassString());

		GearBonusEffects bow = Def.GetWeapon(WeaponCode.HuntingBow).bonusEffects;
		Assert.Equal(0.2f, bow.GetPenetration(DamageType.Physical));
		// Penetration is kept per damage type, so a type the weapon does not mention reads as 0.
		Assert.Equal(0f, bow.GetPenetration(DamageType.Fire));
		Assert.Equal("-5.0% Enemy Dodge Chance\nIgnores 20% of Armor", bow.GetBonusDescription(1));

		// A comma-separated list that mixes numeric bonuses, a bare keyword and a passive skill
		// name in one string.
		GearBonusEffects mixed = GearBonusEffects.Parse("+10% fire resistance, +5% crit chance, +50 health, fortified, +5 hp regeneration per 3 ticks, Iron Will (passive)");
		Assert.Equal(0.1f, mixed.GetResistance(DamageType.Fire));
		Assert.Equal(0f, mixed.GetResistance(DamageType.Cold));
		Assert.Equal(new[] { SkillCode.IronWill }, mixed.passiveSkills);
		// The output order differs from the input order (crit comes first, fire resistance after
		// health), so descriptions follow a fixed order rather than the order of the source text.
		Assert.Equal("+5.0% Critical Chance\n+50 Health\n+10% Fire Resistance\nRegen 5 HP every 3 turns\nFortified (Immune to crits)\nIron Will", mixed.GetBonusDescription(1));
		Assert.Empty(errors);
	}

	[Fact]
	public void AWeaponDescribesItselfFromItsDef()
	{
		Weapon bow = new Weapon { weaponCode = WeaponCode.HuntingBow };
		Assert.Equal("Light and quick to draw.", bow.GetDescription());
		Assert.Equal("-5.0% Enemy Dodge Chance\nIgnores 20% of Armor", bow.GetBonusDescription());
		Assert.NotNull(bow.Icon);
		// The icon must be the very object held by the weapon's definition, not a copy.
		Assert.Same(bow.weaponDef.icon, bow.Icon);
	}

	[Fact]
	public void LosingHPIsWordedOnceAsTheLanguageFileSaysIt()
	{
		// A negative regeneration amount must be worded as a loss, and a period of 1 reads "every
		// turn" rather than "every 1 turns".
		Assert.Equal("-3 HP every 4 turns", GearBonusEffects.Parse("-3 hp regeneration per 4 ticks").GetBonusDescription(1));
		Assert.Equal("-2 HP every turn", GearBonusEffects.Parse("-2 hp regeneration per 1 ticks").GetBonusDescription(1));
		Assert.True(Localization.Instance.HasKey("Heroes.GearBonus.NegativeHPRegen"));
	}

	[Fact]
	public void FewerValuesThanNamesAreLoggedAndOnlyThePairsBothHoldReplaced()
	{
		Localization localization = Localization.Instance;
		string[] names = { "HP", "Turns" };
		string[] values = { "5" };
		// With two names and one value, only the [HP] pair is replaced, [Turns] stays literal, and
		// one error is logged naming the key.
		Assert.Equal("Regen 5 HP every [Turns] turns", localization.GetFormatedText("Heroes.GearBonus.HPRegenTurns", names, values));
		// With an unknown key, the supplied fallback text is formatted instead, and the logged
		// error names the missing key.
		Assert.Equal("5 HP every [Turns] turns", localization.GetFormatedText("No.Such.Key", "[HP] HP every [Turns] turns", names, values));
		Assert.Equal("5 of [Turns]", localization.TestFormatedText("[HP] of [Turns]", names, values));
		// One error per call, in call order; each names the key or, for the raw template, the
		// template text itself.
		Assert.Equal(new[] { "Invalid replace with Heroes.GearBonus.HPRegenTurns", "Invalid replace with No.Such.Key", "Invalid replace with [HP] of [Turns]" }, errors);
	}

	[Fact]
	public void WeaponClassTextInTheDataIsParsedAndShownLocalized()
	{
		WeaponAsset longsword = Def.GetWeapon(WeaponCode.Longsword);
		WeaponAsset staff = Def.GetWeapon(WeaponCode.EmberStaff);
		Assert.Equal(WeaponClassType.OneHandedSlashing, longsword.weaponClass);
		Assert.Equal(WeaponClassType.Staff, staff.weaponClass);
		Assert.Equal("1H Slashing", WeaponClassTypeParser.ToString(longsword.weaponClass));
		Assert.Equal("Staff", WeaponClassTypeParser.ToString(Def.GetUnit(UnitCode.Mage).weaponClassType));

		Unit fighter = new Unit();
		fighter.unitAsset = Def.GetUnit(UnitCode.Fighter);
		// The fighter's allowed class is expected to admit a one-handed slashing weapon and refuse
		// a staff.
		Assert.True(fighter.CanEquipWeapon(new Weapon { weaponDef = longsword }));
		Assert.False(fighter.CanEquipWeapon(new Weapon { weaponDef = staff }));
		Assert.Empty(errors);
	}

	/// <summary>
	/// Creates a named child with a text component; passing false to SetParent keeps the child's
	/// local position rather than its world position.
	/// </summary>
	static TextMeshProUGUI Text(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child.AddComponent<TextMeshProUGUI>();
	}

	[Fact]
	public void HeroLootPopupShowsTheHeroNameFromTheData()
	{
		GameObject root = new GameObject("HeroLootPopup");
		HeroLootPopup popup = root.AddComponent<HeroLootPopup>();
		popup.titleTxt = Text(root, "Title");
		popup.subTitleTxt = Text(root, "SubTitle");
		popup.lootLine1Txt = Text(root, "Line1");
		popup.lootLine2Txt = Text(root, "Line2");

		// Setting the hero type rewrites all four labels from the unit data and the localized
		// text.
		popup.SetHeroType(UnitCode.Priest);
		Assert.Equal("Bonus", popup.titleTxt.text);
		Assert.Equal("Chance of", popup.subTitleTxt.text);
		Assert.Equal("<color=#00FF2BFF>High Priest</color> Skill Scroll", popup.lootLine1Txt.text);
		Assert.Equal("<color=#00FF2BFF>High Priest</color> Soul Stone", popup.lootLine2Txt.text);
		Assert.Equal("Units/priest", Def.GetUnit(UnitCode.Priest).icon.name);
	}

	[Fact]
	public void EnemyLootDropsFollowTheDataChances()
	{
		EnemyLootDropFormulaDef formula = Def.formulas.enemyLootDrop;
		Dictionary<EnemyLootDropType, int> counts = new Dictionary<EnemyLootDropType, int>();
		// A fixed seed makes the 2000 rolls repeatable, so the count bands below cannot fail by
		// chance.
		UnityEngine.Random.InitState(4);
		for (int i = 0; i < 2000; i++)
		{
			EnemyLootDropType type = formula.RollDropType();
			// GetValueOrDefault gives 0 for a type not yet rolled, so the first roll of each type
			// stores 1.
			counts[type] = counts.GetValueOrDefault(type) + 1;
		}
		// The bands are centred on 1000, 600 and 400 out of 2000, which is 50%, 30% and 20%; the
		// indexer throws if a type was never rolled.
		Assert.InRange(counts[EnemyLootDropType.Gold], 900, 1100);
		Assert.InRange(counts[EnemyLootDropType.Food], 500, 700);
		Assert.InRange(counts[EnemyLootDropType.TrainingPoints], 300, 500);
		// An orc's gold multiplier of 1.5 at level 10: ceil(sqrt(1000 * 1.5 / 4)) = 20.
		Assert.Equal(20, formula.RollQty(EnemyLootDropType.Gold, 10, Def.GetUnit(UnitCode.Orc).goldMult));
	}

	[Fact]
	public void DamageTypeAndSkillTextFallBackOnUnknownWords()
	{
		// "Ice" is accepted as another word for the cold type.
		Assert.Equal(DamageType.Cold, DamageTypeParser.Parse("Ice"));
		Assert.Equal(DamageType.Undefined, DamageTypeParser.Parse("sonic"));
		Assert.Equal(SkillCode.None, SkillCodeParser.Parse("made up"));
		// An unknown weapon class falls back to one-handed slashing instead of an undefined value.
		Assert.Equal(WeaponClassType.OneHandedSlashing, WeaponClassTypeParser.Parse("Sling"));
		// The class name appears lowercased in the error, so the parser lowercases input before it
		// looks it up.
		Assert.Equal(new[] { "Invalid damage type: sonic", "Invalid skill: made up", "Invalid weapon class type: sling" }, errors);
	}

	[Fact]
	public void LightningAndFireIsTheOnlyTwoTypeResistance()
	{
		GearBonusEffects robes = Def.GetArmorSet(ArmorSetCode.MageRobes).bonusEffects;
		Assert.Equal(0.15f, robes.GetResistance(DamageType.Lightning));
		Assert.Equal(0.15f, robes.GetResistance(DamageType.Fire));

		// Two types joined by "and" are rejected as a whole: nothing is stored and one syntax
		// error names the full text.
		GearBonusEffects other = GearBonusEffects.Parse("+15% shadow and poison resistance");
		Assert.Empty(other.resistances);
		Assert.Equal(new[] { "Invalid syntax +15% shadow and poison resistance" }, errors);
	}

	[Fact]
	public void SkillSettingsGrowWithLevelsAndKeepPercentApart()
	{
		SkillSettings slash = Def.GetSkill(SkillCode.Slash).settings;
		// 18..22, +3 for each skill level and +1 for each owner level above 1.
		Assert.Equal(25f, slash.MinRoll(SkillSettingType.X, 5, 2));
		Assert.Equal(29f, slash.MaxRoll(SkillSettingType.X, 5, 2));
		Assert.False(slash.GetIsPercent(SkillSettingType.X));
		// A setting the skill does not define rolls 0, and a null first argument with type None
		// also gives 0 rather than throwing.
		Assert.Equal(0f, slash.MaxRoll(SkillSettingType.Y, 5, 2));
		Assert.Equal(0f, slash.Roll(null, SkillSettingType.None, 5, 2));

		SkillSettings wall = Def.GetSkill(SkillCode.ShieldWall).settings;
		Assert.True(wall.GetIsPercent(SkillSettingType.X));
		// Percent settings are stored as fractions, so 0.4 means 40%; the comparison allows
		// rounding to five decimals.
		Assert.Equal(0.4f, wall.MinRoll(SkillSettingType.X, 1, 3), 5);
	}

	[Fact]
	public void FormulasScaleWithinTheirDataLimits()
	{
		FormulasDef formulas = Def.formulas;
		// Values are pinned to three decimals: attack 12 and defense 10 give 104, while attack 1
		// and defense 50 give 70.
		Assert.Equal(104f, formulas.UpdateAttackerAttack(12, 10, 100), 3);
		Assert.Equal(70f, formulas.UpdateAttackerAttack(1, 50, 100), 3);
		Assert.Equal(0.25f, formulas.CalcAttackDefenseDamageMultiplier(30, 10), 5);
		// Zero attack against defense 10 gives -0.5, but zero against zero is expected to give 0.
		Assert.Equal(-0.5f, formulas.CalcAttackDefenseDamageMultiplier(0, 10));
		Assert.Equal(0f, formulas.CalcAttackDefenseDamageMultiplier(0, 0));
		Assert.Equal(3, formulas.GetMonsterSkillLevel(11));
		// Very large levels stop at a ceiling: monster skill level 10 at level 200 and enchanter
		// level 5 at 99.
		Assert.Equal(10, formulas.GetMonsterSkillLevel(200));
		Assert.Equal(3, formulas.GetDefenseSkillLevel(9));
		Assert.Equal(1, Def.enchanting.GetEnchanterLevel(4));
		Assert.Equal(5, Def.enchanting.GetEnchanterLevel(99));
	}
}
