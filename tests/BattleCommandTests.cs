/*
 * Checks battle commands and replay storage against the game data that DataAsset loads. Each test
 * builds a fresh BCombatModel with a fixed seed from heroes made through Unit.CreateTeamMember and
 * from data stages. It then asks BApplySkillModelBuilder for one skill's commands and checks their
 * numbers and side effects on the units. EngineHost.Reset runs around every test, because engine
 * state is static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleCommandTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this reset and the one in Dispose bracket every
	/// test.
	/// </summary>
	public BattleCommandTests()
	{
		EngineHost.Reset();
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}

	static DataDefAsset Def
	{
		get { return DataAsset.Instance.def; }
	}

	// A level 1 hero with these skills learned, as the player's party joins a battle.
	static TeamMemberDef Hero(UnitCode code, int row, int column, params SkillCode[] learned)
	{
		Unit unit = new Unit();
		unit.InitNew(UnitType.None, code, Def.GetUnit(code));
		foreach (SkillCode skillCode in learned)
		{
			// Both the level and isOn are set, so the skill counts as learned and switched on
			// before CreateTeamMember takes the team snapshot at the given row and column.
			unit.GetSkill(skillCode).level = 1;
			unit.GetSkill(skillCode).isOn = true;
		}
		return unit.CreateTeamMember(row, column);
	}

	static List<StageDef> Stages
	{
		// Flattens stages in data order, so First(...) picks the earliest match. ToList gives a
		// new list each time, so adding to it leaves the data's own lists unchanged.
		get { return Def.campaigns.SelectMany(campaign => campaign.adventures).SelectMany(adventure => adventure.stages).ToList(); }
	}

	static BCombatModel Battle(int seed, List<TeamMemberDef> team1, List<TeamMemberDef> team2)
	{
		BCombatModel battle = new BCombatModel();
		battle.Init(team1, team2, seed);
		return battle;
	}

	static List<BBaseCommand> Actions(BSkillModel skill)
	{
		// Each call builds the skill again, rolling new values and changing unit state. For
		// example, building a hit uses up an immunity charge.
		return new BApplySkillModelBuilder().BuildFromSkillModel(skill).applyToSet.SelectMany(applyTo => applyTo.unitActions).SelectMany(unit => unit.actions).ToList();
	}

	static string Describe(StageDef stage)
	{
		// Flattens each unit into one string, so read-back stages compare by content rather than
		// by reference. A missing weapon or armour shows as "-".
		return string.Join(";", stage.units.Select(unit => unit.unitCode + " " + unit.level + " " + unit.hp + " " + unit.row + "," + unit.column + " " + string.Join(",", unit.skills.Select(skill => skill.skillCode + ":" + skill.level + ":" + skill.SkillAsset.SkillName)) + " " + (unit.HasWeapon() ? unit.weapon.weaponCode + ":" + unit.weapon.Level : "-") + " " + (unit.HasArmorSet() ? unit.armorSet.armorSetCode + ":" + unit.armorSet.Level + ":" + unit.armorSet.enchantAtkDefBonus : "-")));
	}

	static string Describe(BTurnData turn)
	{
		// A null turn reads as "none", so a missing second-side turn matches only another missing
		// one.
		return turn == null ? "none" : turn.row + "," + turn.column + " " + turn.skillIndex;
	}

	[Fact]
	public void AReplayOfTheDataStagesAndItsTurnsReadsBackAsWritten()
	{
		List<StageDef> stages = Stages;
		StageDef party = new StageDef();
		// The added party stage makes the round trip carry learned skills, a weapon level and an
		// armour set's enchant bonus.
		party.units.Add(Hero(UnitCode.Archer, 1, 1, SkillCode.Volley, SkillCode.EagleEye));
		party.units[0].weapon = new Weapon { weaponCode = WeaponCode.HuntingBow, level = 3 };
		party.units[0].armorSet = new Armor { armorSetCode = ArmorSetCode.RangerLeathers, level = 2, enchantAtkDefBonus = 7 };
		stages.Add(party);
		BReplayGameData game = new BReplayGameData();
		game.userName = "Keeper";
		game.keeperLevel = 12;
		game.stages = stages;
		List<BReplayTurn> turns = new List<BReplayTurn>
		{
			new BReplayTurn { p1Turn = new BTurnData { row = 1, column = 1, skillIndex = 0 }, p2Turn = null },
			new BReplayTurn { p1Turn = new BTurnData { row = 0, column = 2, skillIndex = 1 }, p2Turn = new BTurnData { row = 1, column = 0, skillIndex = 0 } },
		};

		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		game.Write(writer);
		// Turns follow the game data in the same stream and must be read back in the same order.
		BReplayTurn.OptimizedWrite(writer, turns);
		stream.Position = 0;
		BinaryReader reader = new BinaryReader(stream);
		BReplayGameData read = BReplayGameData.Read(reader);
		List<BReplayTurn> readTurns = BReplayTurn.OptimizedRead(reader);

		// Reading must use up exactly the bytes that were written, neither stopping short nor
		// reading past the end.
		Assert.Equal(stream.Length, stream.Position);
		Assert.Equal("Keeper", read.userName);
		Assert.Equal(12, read.keeperLevel);
		Assert.Equal(stages.Select(Describe), read.stages.Select(Describe));
		// The party hero is level 1, so the total is the data stages' levels plus 1.
		Assert.Equal(stages.Sum(stage => stage.units.Sum(unit => unit.level)), read.CalcTotalLevelForAllStages());
		Assert.Equal(turns.Select(turn => Describe(turn.p1Turn) + "/" + Describe(turn.p2Turn)), readTurns.Select(turn => Describe(turn.p1Turn) + "/" + Describe(turn.p2Turn)));
	}

	[Fact]
	public void ReplayTurnsWithFewerSecondSideEntriesAreLoggedAndOnlyTheSharedOnesPaired()
	{
		List<string> errors = new List<string>();
		Application.logMessageReceived += (message, stackTrace, type) =>
		{
			if (type == LogType.Error)
			{
				errors.Add(message);
			}
		};
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		// These are two BasicWrite lists in a row: two first-side turns, then one second-side
		// turn, which OptimizedRead takes as the two sides.
		BTurnData.BasicWrite(writer, new List<BTurnData> { new BTurnData(), new BTurnData() });
		BTurnData.BasicWrite(writer, new List<BTurnData> { new BTurnData() });
		stream.Position = 0;

		Assert.Single(BReplayTurn.OptimizedRead(new BinaryReader(stream)));
		Assert.Equal(new[] { "Invalid replay turn counts" }, errors);
	}

	[Fact]
	public void DamageImmunityTakesOneChargePerHitAndZeroesItsDamage()
	{
		BCombatModel battle = Battle(3, new List<TeamMemberDef> { Hero(UnitCode.Priest, 0, 1, SkillCode.DivineShield) }, new List<TeamMemberDef> { Hero(UnitCode.Fighter, 0, 1, SkillCode.Slash) });
		BUnitModel priest = battle.team1.units[0];
		BUnitModel fighter = battle.team2.units[0];
		// With no dodge, every hit lands, so each build reliably spends or tests the shield
		// charge.
		priest.stats.dodgeChance = 0;

		// Divine Shield on the priest itself (nobody is wounded), applied as the battle applies it.
		BImmuneToDamageCommand shield = Actions(priest.skills[0]).OfType<BImmuneToDamageCommand>().Single();
		shield.Apply(priest);
		Assert.Equal(1, priest.stats.immuneToDamageCount);

		// The first hit uses the only charge: damage is 0 and the count drops to 0. The second hit
		// then lands in full.
		BDealDamageCommand first = Actions(fighter.skills[0]).OfType<BDealDamageCommand>().Single();
		Assert.True(first.isImmuneToDamage);
		Assert.Equal(0, first.damageAmount);
		Assert.Equal(0, priest.stats.immuneToDamageCount);
		BDealDamageCommand second = Actions(fighter.skills[0]).OfType<BDealDamageCommand>().Single();
		Assert.False(second.isImmuneToDamage);
		Assert.True(second.damageAmount > 0);
	}

	[Fact]
	public void AMeleeHitOnSpikesIsReflectedAndABiteHealsItsAttackerUnlessHealingIsDisabled()
	{
		TeamMemberDef barricade = new TeamMemberDef { unitCode = UnitCode.Barricade, level = 1, row = 0, column = 1 };
		List<TeamMemberDef> zombies = Stages.First(stage => stage.units.All(unit => unit.unitCode == UnitCode.Zombie)).units;
		// The barricade is team 1's only unit, against the first data stage made up only of
		// zombies.
		BCombatModel battle = Battle(5, new List<TeamMemberDef> { barricade }, zombies);
		BUnitModel spikes = battle.team1.units[0];
		BUnitModel zombie = battle.team2.units[0];

		// Spikes, a passive of the barricade, reflects a share of melee hits as physical damage,
		// lowered by the attacker's resistance to that physical damage.
		BUnitModelStatsReflect reflect = Assert.Single(spikes.stats.reflectMeleeAttacks);
		Assert.True(reflect.isPercent);
		BDealDamageCommand bite = Actions(zombie.skills[0]).OfType<BDealDamageCommand>().Single();
		BDamageEntry reflected = Assert.Single(bite.reflectDamage);
		bool highResistance;
		Assert.Equal(DamageType.Physical, reflected.damageType);
		// Reflection is damage times the share, passed through the zombie's physical resistance
		// and rounded up. For example, a 20 damage bite with a share of 0.25 gives CalcRes 5.
		Assert.Equal(Mathf.CeilToInt(zombie.CalcRes(bite.damageAmount * reflect.amount, DamageType.Physical, out highResistance, 0)), reflected.amount);
		Assert.True(reflected.amount > 0);

		// Rotting Bite heals the zombie by a fifth of the damage before it is rounded up.
		Assert.InRange(bite.vampireHealToAttacker, Mathf.CeilToInt((bite.damageAmount - 1) * 0.2f), Mathf.CeilToInt(bite.damageAmount * 0.2f));
		Assert.True(bite.vampireHealToAttacker > 0);
		// Once healing is disabled on the zombie, a fresh bite heals it by 0.
		new BDisableHealTargetCommand().Apply(zombie);
		Assert.Equal(0, Actions(zombie.skills[0]).OfType<BDealDamageCommand>().Single().vampireHealToAttacker);
	}

	[Fact]
	public void AStunIsShortenedByStunResistanceAndShortTurnsButNotItsDurationBonus()
	{
		List<TeamMemberDef> orc = Stages.First(stage => stage.units.Count == 1 && stage.units[0].unitCode == UnitCode.Orc).units;
		BCombatModel battle = Battle(8, new List<TeamMemberDef> { Hero(UnitCode.Fighter, 0, 1, SkillCode.ShieldBash) }, orc);
		BSkillModel bash = battle.team1.units[0].skills[0];
		BUnitModel target = battle.team2.units[0];
		target.stats.dodgeChance = 0;
		// A 25% stun resistance keeps 0.75 of the rolled duration.
		target.stats.resistance.stun = 0.25f;
		float rolled = bash.skillAsset.settings.MinRoll(SkillSettingType.Y, 1, 1);
		// Min and max roll are equal at level 1, so the stun length does not depend on the seed.
		Assert.Equal(rolled, bash.skillAsset.settings.MaxRoll(SkillSettingType.Y, 1, 1));
		Func<BDurationCommand> stun = () => Actions(bash).OfType<BDurationCommand>().Single(duration => duration.cmd is BStunCommand);

		battle.averageTurnDuration = 0.5f;
		BDurationCommand halved = stun();
		// For example, a roll of 2 gives 2 × 0.75 × 0.5 = 0.75. Building the stun also puts it on
		// the target's duration commands.
		Assert.Equal(rolled * 0.75f * 0.5f, halved.duration, 4);
		Assert.Contains(halved, target.turn.durationCommands);
		battle.averageTurnDuration = 0.05f;
		// An average turn of 0.05 scales by 0.1, not 0.05. A roll of 2 gives 0.15.
		Assert.Equal(rolled * 0.75f * 0.1f, stun().duration, 4);
		bash.stats.increaseDuration = 0.5f;
		// The bonus is added after resistance and turn scaling, so it stays whole: 0.15 + 0.5 =
		// 0.65.
		Assert.Equal(rolled * 0.75f * 0.1f + 0.5f, stun().duration, 4);
	}

	[Fact]
	public void DistributeDamageSplitsTheHitEquallyOverItsTargets()
	{
		List<TeamMemberDef> three = Stages.First(stage => stage.units.Count == 3).units;
		Func<bool, List<BDealDamageCommand>> volley = (othersDead) =>
		{
			BCombatModel battle = Battle(4, new List<TeamMemberDef> { Hero(UnitCode.Archer, 1, 1, SkillCode.Volley) }, three);
			if (othersDead)
			{
				// With the other two at 0 HP, Volley has one living target, which takes the whole
				// hit.
				battle.team2.units[1].hp = 0;
				battle.team2.units[2].hp = 0;
			}
			return Actions(battle.team1.units[0].skills[0]).OfType<BDealDamageCommand>().ToList();
		};

		// The same seed rolls the same hit on the first target; alone it takes the whole of it.
		int whole = volley(true).Single().damageAmount;
		List<BDealDamageCommand> split = volley(false);
		Assert.Equal(3, split.Count);
		// Both bounds equal whole / 3 rounded up. For example, whole = 10 gives 4 to 4.
		Assert.InRange(split[0].damageAmount, (whole - 1) / 3 + 1, (whole + 2) / 3);
		// A hit above 3 makes the three-way split differ from the whole.
		Assert.True(whole > 3);
	}
}
