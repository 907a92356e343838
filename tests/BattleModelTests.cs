using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleModelTests : IDisposable
{
	public BattleModelTests()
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

	// A hero as the player has it: learned skills switched on, gear equipped; then its team
	// snapshot through Unit.CreateTeamMember, as the game takes it.
	static TeamMemberDef Hero(UnitCode code, int level, int row, int column, WeaponCode weaponCode, ArmorSetCode armorCode, params (SkillCode code, int level)[] learned)
	{
		Unit unit = new Unit();
		unit.InitNew(UnitType.None, code, Def.GetUnit(code));
		unit.Level = level;
		foreach (var skill in learned)
		{
			unit.GetSkill(skill.code).level = skill.level;
			unit.GetSkill(skill.code).isOn = true;
		}
		if (weaponCode != WeaponCode.None)
		{
			Weapon weapon = new Weapon();
			weapon.weaponCode = weaponCode;
			weapon.weaponDef = Def.GetWeapon(weaponCode);
			unit.EquipWeapon(weapon);
		}
		if (armorCode != ArmorSetCode.None)
		{
			Armor armor = new Armor();
			armor.armorSetCode = armorCode;
			armor.InitDataDef(Def.GetArmorSet(armorCode));
			unit.EquipArmor(armor);
		}
		return unit.CreateTeamMember(row, column);
	}

	static List<TeamMemberDef> Party()
	{
		return new List<TeamMemberDef>
		{
			Hero(UnitCode.Fighter, 5, 0, 1, WeaponCode.Longsword, ArmorSetCode.KnightPlate, (SkillCode.Slash, 2), (SkillCode.ShieldBash, 1), (SkillCode.ShieldWall, 1), (SkillCode.IronWill, 2)),
			Hero(UnitCode.Mage, 5, 1, 0, WeaponCode.EmberStaff, ArmorSetCode.MageRobes, (SkillCode.Fireball, 1), (SkillCode.ChainLightning, 1), (SkillCode.ArcaneMastery, 1)),
			Hero(UnitCode.Priest, 5, 1, 2, WeaponCode.None, ArmorSetCode.None, (SkillCode.Mend, 1), (SkillCode.Resurrect, 1)),
			Hero(UnitCode.Archer, 5, 1, 1, WeaponCode.HuntingBow, ArmorSetCode.RangerLeathers, (SkillCode.PiercingShot, 1), (SkillCode.TrickShot, 1), (SkillCode.Volley, 1)),
		};
	}

	// The party against the second stage of the data's first adventure (an orc and a zombie).
	static BCombatModel Battle(int seed)
	{
		BCombatModel battle = new BCombatModel();
		battle.Init(Party(), Def.campaigns[0].adventures[0].stages[1].units, seed);
		return battle;
	}

	static BUnitModel Unit(BTeamModel team, UnitCode code)
	{
		return team.units.Find(unit => unit.unitCode == code);
	}

	static BSkillModel Skill(BUnitModel unit, SkillCode code)
	{
		return unit.skills.Find(skill => skill.SkillCode == code);
	}

	static List<BBaseCommand> Actions(BApplySkillModel model)
	{
		return model.applyToSet.SelectMany(applyTo => applyTo.unitActions).SelectMany(unitActions => unitActions.actions).ToList();
	}

	static BDealDamageCommand Hit(BUnitModel attacker, SkillCode code)
	{
		return Actions(new BApplySkillModelBuilder().BuildFromSkillModel(Skill(attacker, code))).OfType<BDealDamageCommand>().Single();
	}

	[Fact]
	public void PassivesAtBattleStartChangeStatsAndRegisterTriggersAndTargetCommands()
	{
		BCombatModel battle = Battle(7);
		BUnitModel fighter = Unit(battle.team1, UnitCode.Fighter);
		BUnitModel mage = Unit(battle.team1, UnitCode.Mage);
		BUnitModel orc = Unit(battle.team2, UnitCode.Orc);
		BUnitModel zombie = Unit(battle.team2, UnitCode.Zombie);

		// Iron Will at level 2: +30 max health and +6% all resistances; Knight Plate: +50 health,
		// its armour and +20% armour, fortified; Longsword: +5% crit chance and +10% fire damage.
		UnitAsset fighterAsset = Def.GetUnit(UnitCode.Fighter);
		Assert.Equal(fighterAsset.GetMaxHP(5) + 50 + 30, fighter.maxHP);
		Assert.Equal(fighter.maxHP, fighter.hp);
		Assert.Equal(0.1f + 0.2f + 0.2f + 0.06f, fighter.stats.resistance.physical, 4);
		Assert.Equal(0.06f, fighter.stats.resistance.fire, 4);
		Assert.Equal(1, fighter.stats.immuneToCritsCount);
		Assert.Equal(0.1f, fighter.stats.critChance, 4);
		Assert.Contains(fighter.stats.bonusDamageForAttackType, bonus => bonus.damageType == DamageType.Fire && bonus.isPercent && bonus.amount == 0.1f);

		// The plate's Last Stand comes in at level 5: +50% damage below 30% HP, an HP trigger.
		BSkillModel lastStand = fighter.passiveSkills.Single(skill => skill.SkillCode == SkillCode.LastStand);
		Assert.Equal(5, lastStand.skillLevel);
		var trigger = Assert.Single(fighter.turn.passiveSkillHPTriggers);
		Assert.Equal(0.3f, trigger.hpPercent, 4);
		Assert.Equal(0.5f, ((BIncreaseDamageCommand)trigger.cmd).amount, 4);

		// Arcane Mastery: +5% crit for the mage, +20% damage for Fireball only, and -10% defence on
		// every enemy, tracked on the mage as commands it put on them.
		Assert.Equal(0.05f + 0.05f, mage.stats.critChance, 4);
		Assert.Equal(0.2f, Skill(mage, SkillCode.Fireball).stats.increaseDamagePercent, 4);
		Assert.Equal(0f, mage.stats.increaseDamagePercent);
		Assert.Equal(new[] { orc, zombie }, mage.turn.passiveTargetCommands.Select(command => command.target));
		Assert.Equal(Def.GetUnit(UnitCode.Orc).GetDefense(2) * 0.9f, orc.stats.defense, 3);
		Assert.Contains(orc.turn.passiveCommands, command => command is BReduceDefenseCommand);

		// The stage's orc has its Thick Hide at the monster skill level: +10% armour.
		Assert.Equal(0.15f + 0.1f, orc.stats.resistance.physical, 4);
		// Gear: the staff's damage is fire bonus damage; the robes' resistances.
		Assert.Contains(mage.stats.bonusDamageList, bonus => bonus.damageType == DamageType.Fire && bonus.amount == Def.GetWeapon(WeaponCode.EmberStaff).GetDamage(1));
		Assert.Equal(0.2f + 0.15f, mage.stats.resistance.fire, 4);
	}

	[Fact]
	public void UsingSkillsBuildsTheirModelsAndTheSameSeedBuildsTheSameModel()
	{
		BCombatModel battle = Battle(11);
		BUnitModel fighter = Unit(battle.team1, UnitCode.Fighter);
		BUnitModel priest = Unit(battle.team1, UnitCode.Priest);
		BUnitModel archer = Unit(battle.team1, UnitCode.Archer);
		foreach (BUnitModel enemy in battle.team2.units)
		{
			enemy.stats.dodgeChance = 0;
		}
		BApplySkillModelBuilder builder = new BApplySkillModelBuilder();

		// Damage: Slash hits one of the enemies in the front row.
		BApplySkillModel slash = builder.BuildFromSkillModel(Skill(fighter, SkillCode.Slash));
		Assert.Same(fighter, slash.owner);
		BDealDamageCommand hit = Actions(slash).OfType<BDealDamageCommand>().Single();
		Assert.Contains(hit.applyDamageToUnit, battle.team2.units);
		Assert.True(hit.damageAmount > 0);

		// Heal: Mend goes to the wounded ally, for its share of max HP plus the priest's bonuses.
		archer.hp -= 40;
		BApplySkillModel mend = builder.BuildFromSkillModel(Skill(priest, SkillCode.Mend));
		Assert.Same(archer, mend.applyToSet[0].unitActions.Single().unitModel);
		int heal = Actions(mend).OfType<BHealCommand>().Single().amount;
		Assert.InRange(heal, Mathf.CeilToInt(archer.maxHP * 0.25f), Mathf.CeilToInt(archer.maxHP * 0.3f));

		// A buff with a duration: Shield Wall wraps +30% defence for 2 turns.
		BDurationCommand wall = Actions(builder.BuildFromSkillModel(Skill(fighter, SkillCode.ShieldWall))).OfType<BDurationCommand>().Single();
		Assert.Equal(2f, wall.duration);
		Assert.Equal(fighter.stats.defense * 0.3f, ((BIncreaseDefenseCommand)wall.cmd).amount, 3);
		Assert.Contains(wall, fighter.turn.durationCommands);

		// A random-effect group: Trick Shot does one of its three effects.
		BApplySkillModel trick = builder.BuildFromSkillModel(Skill(archer, SkillCode.TrickShot));
		Assert.Single(Actions(trick));

		// A stun: Shield Bash stuns; a stun-immune target gets the hit but nothing more.
		Assert.Contains(Actions(builder.BuildFromSkillModel(Skill(fighter, SkillCode.ShieldBash))), command => command is BDurationCommand duration && duration.cmd is BStunCommand);
		foreach (BUnitModel enemy in battle.team2.units)
		{
			enemy.stats.immuneToStunnedCount = 1;
		}
		Assert.IsType<BDealDamageCommand>(Actions(builder.BuildFromSkillModel(Skill(fighter, SkillCode.ShieldBash))).Single());

		// No valid target: nobody is dead for Resurrect, so no model, in the one group form too;
		// once the archer has fallen, the group revives it.
		BSkillModel resurrect = Skill(priest, SkillCode.Resurrect);
		Assert.Null(builder.BuildFromSkillModel(resurrect));
		Assert.Null(builder.BuildFromSkillModel(resurrect, resurrect.skillAsset.applyTo[0]));
		archer.hp = 0;
		BApplySkillModel revive = builder.BuildFromSkillModel(resurrect, resurrect.skillAsset.applyTo[0]);
		Assert.Same(archer, revive.applyToSet.Single().unitActions.Single().unitModel);
		Assert.IsType<BReviveCommand>(Actions(revive).Single());

		// The same seed gives the same model.
		Func<BDealDamageCommand> fireball = () =>
		{
			BCombatModel again = Battle(11);
			BUnitModel mage = Unit(again.team1, UnitCode.Mage);
			return Actions(new BApplySkillModelBuilder().BuildFromSkillModel(Skill(mage, SkillCode.Fireball))).OfType<BDealDamageCommand>().FirstOrDefault();
		};
		BDealDamageCommand first = fireball();
		BDealDamageCommand second = fireball();
		Assert.NotNull(first);
		Assert.Equal(first.applyDamageToUnit.unitCode, second.applyDamageToUnit.unitCode);
		Assert.Equal(first.damageAmount, second.damageAmount);
		Assert.Equal(first.isCrit, second.isCrit);
	}

	[Fact]
	public void TargetingSkipsUntargetableUnitsFollowsAggroAndLetsMeleeReachTheBackRowOnlyInTheSecondPass()
	{
		BCombatModel battle = Battle(3);
		BUnitModel fighter = Unit(battle.team1, UnitCode.Fighter);
		BUnitModel orc = Unit(battle.team2, UnitCode.Orc);
		BUnitModel zombie = Unit(battle.team2, UnitCode.Zombie);
		BSkillModel slash = Skill(fighter, SkillCode.Slash);
		SkillApplyToGroup melee = slash.skillAsset.applyTo[0];
		SkillApplyToGroup allEnemies = Skill(Unit(battle.team1, UnitCode.Archer), SkillCode.Volley).skillAsset.applyTo[0];
		List<BUnitModel> targets = new List<BUnitModel>();

		zombie.stats.agroCount = 1;
		for (int pick = 0; pick < 8; pick++)
		{
			BTargetingModel.GetTargets(battle.random, fighter, slash, targets, melee, true);
		}
		Assert.Equal(Enumerable.Repeat(zombie, 8), targets);
		targets.Clear();
		orc.stats.untargetableCount = 1;
		BTargetingModel.GetTargets(battle.random, fighter, slash, targets, allEnemies, true);
		Assert.Equal(new[] { zombie }, targets);

		targets.Clear();
		zombie.teamMember.row = 1;
		BTargetingModel.GetTargets(battle.random, fighter, slash, targets, melee, true);
		Assert.Empty(targets);
		BTargetingModel.GetTargets(battle.random, fighter, slash, targets, melee, false);
		Assert.Equal(new[] { zombie }, targets);

		zombie.stats.untargetableCount = 1;
		Assert.Null(new BApplySkillModelBuilder().BuildFromSkillModel(slash));
	}

	[Fact]
	public void ADodgeStopsTheHitUnlessTheAttackIsUndodgeableOrHitsAllEnemies()
	{
		BCombatModel battle = Battle(5);
		BUnitModel orc = Unit(battle.team2, UnitCode.Orc);
		BUnitModel zombie = Unit(battle.team2, UnitCode.Zombie);
		orc.stats.dodgeChance = 1;
		zombie.stats.dodgeChance = 1;

		BApplySkillModel slash = new BApplySkillModelBuilder().BuildFromSkillModel(Skill(Unit(battle.team1, UnitCode.Fighter), SkillCode.Slash));
		Assert.Equal(BBasicActionType.Dodge, ((BBasicCommand)Actions(slash).Single()).op);
		BUnitModel archer = Unit(battle.team1, UnitCode.Archer);
		Assert.True(Hit(archer, SkillCode.PiercingShot).damageAmount > 0);
		BApplySkillModel chain = new BApplySkillModelBuilder().BuildFromSkillModel(Skill(Unit(battle.team1, UnitCode.Mage), SkillCode.ChainLightning));
		Assert.Equal(2, Actions(chain).OfType<BDealDamageCommand>().Count());

		// A stunned target cannot dodge.
		orc.stats.stunnedCount = 1;
		zombie.stats.stunnedCount = 1;
		Assert.IsType<BDealDamageCommand>(Actions(new BApplySkillModelBuilder().BuildFromSkillModel(Skill(Unit(battle.team1, UnitCode.Fighter), SkillCode.Slash))).Single());
	}

	[Fact]
	public void ResistanceUpToItsCapTakesItsShareOffAHitAndPenetrationLowersIt()
	{
		Func<float, float, BDealDamageCommand> slash = (resistance, penetration) =>
		{
			BCombatModel battle = Battle(9);
			foreach (BUnitModel enemy in battle.team2.units)
			{
				enemy.stats.dodgeChance = 0;
				enemy.stats.resistance.physical = resistance;
			}
			Unit(battle.team1, UnitCode.Fighter).stats.penetration.physical = penetration;
			return Hit(Unit(battle.team1, UnitCode.Fighter), SkillCode.Slash);
		};
		int whole = slash(0, 0).damageAmount;
		Assert.InRange(slash(0.5f, 0).damageAmount, whole / 2, whole / 2 + 1);
		Assert.Equal(whole, slash(0.5f, 0.5f).damageAmount);
		BDealDamageCommand capped = slash(2, 0);
		Assert.True(capped.highResistance);
		Assert.InRange(capped.damageAmount, whole / 4, whole / 4 + 1);
	}

	// A passive on the unit itself with one effect of each op, X fixed at 5, as the battle sets it up.
	static void GivePassive(BUnitModel unit, params EffectModelOp[] ops)
	{
		GivePassive(unit, SelectionFilter.Self, ops);
	}

	// The same passive, given to the units that selection picks.
	static void GivePassive(BUnitModel unit, SelectionFilter selection, params EffectModelOp[] ops)
	{
		SkillAsset asset = new SkillAsset { skillType = SkillType.Passive, settings = new SkillSettings { x = new SkillSettings.Setting { min = 5, max = 5 } } };
		asset.applyTo.Add(new SkillApplyToGroup { selection = selection });
		foreach (EffectModelOp op in ops)
		{
			asset.applyTo[0].effects.Add(new EffectModelDef { op = op, mainSkillSetting = SkillSettingType.X, damageType = DamageType.Physical });
		}
		BPassiveSkillModelBuilder.CreatePassiveSkills(unit, asset, 1);
	}

	[Fact]
	public void AnEffectThatSetsNoCommandDoesNotRepeatTheOneBeforeIt()
	{
		BUnitModel orc = Unit(Battle(17).team2, UnitCode.Orc);
		int commands = orc.turn.passiveCommands.Count;
		GivePassive(orc, EffectModelOp.IncreaseArmor, EffectModelOp.BuffReduceTargetsResistance);
		Assert.Equal(commands + 1, orc.turn.passiveCommands.Count);
	}

	[Fact]
	public void AHitIsCounteredOnceAndADodgeIsAnsweredByADodgeCounter()
	{
		BCombatModel battle = Battle(13);
		BUnitModel fighter = Unit(battle.team1, UnitCode.Fighter);
		foreach (BUnitModel enemy in battle.team2.units)
		{
			enemy.stats.dodgeChance = 0;
			GivePassive(enemy, EffectModelOp.CounterDamageType);
		}
		// The Longsword's bonus damage asks for a counter as the hit does; one comes back.
		List<BDealDamageCommand> hits = Actions(new BApplySkillModelBuilder().BuildFromSkillModel(Skill(fighter, SkillCode.Slash))).OfType<BDealDamageCommand>().ToList();
		Assert.Equal(new[] { false, true }, hits.Select(hit => hit.isCounter));
		Assert.Same(fighter, hits[1].applyDamageToUnit);
		Assert.Same(hits[0].applyDamageToUnit, hits[1].attacker);

		// A dodge counter that an ally's passive gives leaves the target no dodge-counter skill of
		// its own, so its dodge is a plain dodge.
		foreach (BUnitModel enemy in battle.team2.units)
		{
			enemy.stats.dodgeChance = 1;
		}
		GivePassive(battle.team2.units.First(enemy => enemy != hits[0].applyDamageToUnit), SelectionFilter.AllAllies, EffectModelOp.DodgeCounter);
		Assert.Equal(BBasicActionType.Dodge, ((BBasicCommand)Actions(new BApplySkillModelBuilder().BuildFromSkillModel(Skill(fighter, SkillCode.ShieldBash))).Single()).op);

		foreach (BUnitModel enemy in battle.team2.units)
		{
			GivePassive(enemy, EffectModelOp.DodgeCounter);
		}
		BDealDamageCommand answer = (BDealDamageCommand)Actions(new BApplySkillModelBuilder().BuildFromSkillModel(Skill(fighter, SkillCode.ShieldBash))).Single();
		Assert.True(answer.isDodgeCounter);
		Assert.Same(fighter, answer.applyDamageToUnit);
		Assert.Empty(battle.team2.units.SelectMany(enemy => enemy.turn.durationCommands));
	}

	[Fact]
	public void ACertainCritLandsExceptOnATargetImmuneToCrits()
	{
		BCombatModel battle = Battle(9);
		BUnitModel archer = Unit(battle.team1, UnitCode.Archer);
		Unit(battle.team2, UnitCode.Orc).stats.dodgeChance = 0;
		Unit(battle.team2, UnitCode.Zombie).stats.dodgeChance = 0;
		archer.stats.critChance = 1;
		Assert.True(Hit(archer, SkillCode.PiercingShot).isCrit);

		Unit(battle.team2, UnitCode.Orc).stats.immuneToCritsCount = 1;
		Unit(battle.team2, UnitCode.Zombie).stats.immuneToCritsCount = 1;
		Assert.False(Hit(archer, SkillCode.PiercingShot).isCrit);
	}
}
