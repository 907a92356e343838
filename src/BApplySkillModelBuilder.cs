/*
 * Turns one skill activation into a nested command model. A BApplySkillModel holds a list of
 * BSkillApplyToModel groups, each group holds one BSkillApplyToUnitModel per target, and each of
 * those holds a list of commands. BuildFromSkillModel drives the sequence Start, then StartTarget,
 * ProcessEffects and EndTarget for each target, then NextApplyTo to commit the group, and finally
 * Build. AddEffectAction maps each effect op to commands, and damage goes through AddDamage, which
 * rolls dodge, true damage and crit and then attaches bonus, reflect, vampire and counter parts.
 * Every Add method appends to the shared applyToUnit, so it only works between StartTarget and
 * EndTarget. Some steps also change unit stats as they run, such as consumed one-shot bonuses and
 * immunity charges.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the model under construction in fields, so one builder builds one skill application at a
/// time and can be reused after Build.
/// </summary>
public class BApplySkillModelBuilder
{
	/// <summary>
	/// The model being built: Start creates it and Build hands it out and clears it; the stun path
	/// of AddDurationCommand reads turn.owner from it.
	/// </summary>
	BApplySkillModel turn;
	public BSkillApplyToModel singleTurnCommands = new BSkillApplyToModel();
	/// <summary>
	/// The group that EndTarget fills with finished target entries; NextApplyTo moves it into
	/// turn.applyToSet and opens a new one.
	/// </summary>
	BSkillApplyToModel skillApplyTo;
	/// <summary>
	/// The target entry that every Add method and AddDurationCommand appends to; it is null outside
	/// StartTarget/EndTarget, and appending then throws a NullReferenceException.
	/// </summary>
	BSkillApplyToUnitModel applyToUnit;

	/// <summary>
	/// Number of targets in the current pass; the DistributeDamage case divides damage by it.
	/// </summary>
	int targetCount;
	int targetIndex;

	public BApplySkillModelBuilder()
	{
	}

	/// <summary>
	/// Replaces any model and group still in progress with fresh ones, so an abandoned build leaves
	/// nothing behind for the next one.
	/// </summary>
	public BApplySkillModelBuilder Start(BUnitModel skillOwner, SkillCode skillCode, int applySkillIndex)
	{
		this.turn = new BApplySkillModel();
		turn.Init(skillOwner, skillCode, applySkillIndex);

		skillApplyTo = new BSkillApplyToModel();
		return this;
	}

	/// <summary>
	/// The new entry is not attached to the group until EndTarget, so commands added in between
	/// belong only to this target.
	/// </summary>
	public BApplySkillModelBuilder StartTarget(BUnitModel target, int targetIndex, int targetCount)
	{
		this.targetIndex = targetIndex;
		this.targetCount = targetCount;
		this.applyToUnit = new BSkillApplyToUnitModel();
		this.applyToUnit.unitModel = target;
		return this;
	}

	/// <summary>
	/// Attaches the entry and then drops the reference, so Add calls made after this line fail
	/// until the next StartTarget.
	/// </summary>
	public BApplySkillModelBuilder EndTarget()
	{
		skillApplyTo.unitActions.Add(this.applyToUnit);
		this.applyToUnit = null;
		return this;
    }

    /// <summary>
    /// The group is committed even when it has no target entries, which happens for an optional
    /// apply group that found no targets; a fresh group is opened in every case.
    /// </summary>
    public void NextApplyTo()
    {
        if (skillApplyTo != null)
        {
            turn.applyToSet.Add(skillApplyTo);
        }
        skillApplyTo = new BSkillApplyToModel();
        applyToUnit = null;
    }

	/// <summary>
	/// The group opened by the last NextApplyTo is dropped rather than added. A second Build
	/// without a new Start returns null because turn is cleared here.
	/// </summary>
	public BApplySkillModel Build()
	{
        this.skillApplyTo = null;
        BApplySkillModel result = this.turn;
        this.turn = null;
        return result;
    }

	/// <summary>
	/// Returns the command instead of the builder so that AddDamage can go on to set the attacker,
	/// the bonus damage and the reflect parts on it.
	/// </summary>
	public BDealDamageCommand AddDealDamage(BSkillModel skill, DamageType damageType, int damageAmount, bool isCrit, bool highResistance)
	{
		BDealDamageCommand cmd = new BDealDamageCommand();
		cmd.skill = skill;
		cmd.damageAmount = damageAmount;
		cmd.damageType = damageType;
		cmd.isCrit = isCrit;
		cmd.highResistance = highResistance;
		// UpdateDebugInfo runs after all fields are set so the debug text shows the final values;
		// the other Add methods follow the same order.
		cmd.UpdateDebugInfo();
		applyToUnit.actions.Add(cmd);
		return cmd;
	}

	public BApplySkillModelBuilder AddNextAttackExtraDamageCommand(float nextAttackExtraDamageAmount, bool isPercent)
	{
		BNextAttackExtraDamageCommand cmd = new BNextAttackExtraDamageCommand();
        cmd.Init(nextAttackExtraDamageAmount, isPercent);
        cmd.UpdateDebugInfo();
		applyToUnit.actions.Add(cmd);
		return this;
	}

	public BApplySkillModelBuilder AddNextTurnIncreasesDodgeChance(float nextTurnIncreasesDodgeChance)
	{
		BNextTurnIncreasesDodgeChanceCommand cmd = new BNextTurnIncreasesDodgeChanceCommand();
		cmd.nextTurnIncreasesDodgeChance = nextTurnIncreasesDodgeChance;
		cmd.UpdateDebugInfo();
		applyToUnit.actions.Add(cmd);
		return this;
	}

	public BApplySkillModelBuilder AddReduceNextAttackDamage(float reduceNextAttackDamagePercent)
	{
		BReduceNextAttackDamageCommand cmd = new BReduceNextAttackDamageCommand();
		cmd.reduceNextAttackDamagePercent = reduceNextAttackDamagePercent;
        cmd.UpdateDebugInfo();
		applyToUnit.actions.Add(cmd);
		return this;
	}

	public BApplySkillModelBuilder AddHeal(BSkillModel skill, int amount)
	{
		BHealCommand cmd = new BHealCommand();
		cmd.Init(skill, amount);
        cmd.UpdateDebugInfo();
		applyToUnit.actions.Add(cmd);
		return this;
	}

	public BApplySkillModelBuilder AddCure()
	{
		BCureCommand cmd = new BCureCommand();
        cmd.UpdateDebugInfo();
        applyToUnit.actions.Add(cmd);
		return this;
	}

	public BApplySkillModelBuilder AddBonusHealthShield(int amount)
	{
		BBonusHealthShieldCommand cmd = new BBonusHealthShieldCommand();
		cmd.hpAmount = amount;
        cmd.UpdateDebugInfo();
        applyToUnit.actions.Add(cmd);
		return this;
	}

	public BApplySkillModelBuilder AddBasic(BBasicActionType op)
	{
		BBasicCommand cmd = new BBasicCommand();
        cmd.op = op;
        cmd.UpdateDebugInfo();
		applyToUnit.actions.Add(cmd);
		return this;
	}

	/// <summary>
	/// Builds a whole skill from its asset. Each apply group runs instanceCount times, and each run
	/// becomes its own group in applyToSet. For example, instanceCount 3 with 2 targets gives 3
	/// groups of 2 target entries each. Returns null, with the partial model abandoned, when a
	/// non-optional group finds no target.
	/// </summary>
	public BApplySkillModel BuildFromSkillModel(BSkillModel skill)
	{
		Start(skill.owner, skill.SkillCode, skill.activateIndex);
		// Only this overload records the skill on the model.
		turn.skill = skill;

		foreach (SkillApplyToGroup applyGroup in skill.skillAsset.applyTo)
		{
			// One target list per apply group, shared by all of its instances and never cleared
			// between them.
			List<BUnitModel> targets = new List<BUnitModel>();

			// First lookup, made with the last argument set to true.
			BTargetingModel.GetTargets(skill.owner.CombatModel.random, skill.owner, skill, targets, applyGroup, true);

			for (int instanceIndex = 0; instanceIndex < applyGroup.instanceCount; instanceIndex++)
			{
				// The retry with false runs only while the list is still empty, so once targets
				// are found the same ones are reused by every later instance.
				if (targets.Count == 0)
				{
					BTargetingModel.GetTargets(skill.owner.CombatModel.random, skill.owner, skill, targets, applyGroup, false);
				}

				// Stat changes already made by earlier AddDamage calls, such as consumed dodge
				// bonuses, are not undone by this early return.
				if (!applyGroup.optional && targets.Count == 0)
				{
					return null;
				}

				int targetIndex = 0;
				foreach (BUnitModel target in targets)
				{
					StartTarget(target, targetIndex, targets.Count);

					ProcessEffects(target, skill, applyGroup);

					EndTarget();

					++targetIndex;
				}

				// Called once per instance, even with no targets when the group is optional.
				NextApplyTo();
			}
		}

		return Build();
	}

	/// <summary>
	/// Adds the commands for one target. With more than one effect and a RandomEffect param on the
	/// first, exactly one effect is drawn at random. Otherwise the effects run in order, and a
	/// failed effect (a dodged attack) skips the rest; for example, with [DealDamage, Stun] a dodge
	/// means no stun is added. Afterwards, a dodge or a dodge-counter in the entry replaces
	/// everything else in it.
	/// </summary>
	public void ProcessEffects(BUnitModel target, BSkillModel skill, SkillApplyToGroup applyGroup)
	{
		if (applyGroup.effects.Count > 1)
        {
            if (applyGroup.effects[0].HasParam(EffectModelParamType.RandomEffect))
            {
                // Only the first effect's params decide whether the group is random, and the index
                // is drawn with the effect count as its upper bound.
                int effectIndex = skill.owner.CombatModel.random.Range(0, applyGroup.effects.Count);
                AddEffectAction(applyGroup, skill, target, applyGroup.effects[effectIndex]);
            }
            else
            {
                foreach (EffectModelDef effect in applyGroup.effects)
                {
                    if (!AddEffectAction(applyGroup, skill, target, effect))
                    {
                        break;
                    }
                }
            }
		}
		else
        {
			// With zero or one effect this is the same ordered loop as above.
			foreach (EffectModelDef effect in applyGroup.effects)
			{
				if (!AddEffectAction(applyGroup, skill, target, effect))
                {
					break;
                }
			}
		}

		// Takes the first command that is either a plain Dodge or a damage command marked as a
		// dodge counter; the scan stops at that match.
		BBaseCommand dodgeReplaceWithCommand = null;
		foreach (BBaseCommand cmd in applyToUnit.actions)
        {
			if (cmd is BBasicCommand)
            {
				BBasicCommand basicCommand = cmd as BBasicCommand;
				if (basicCommand.op == BBasicActionType.Dodge)
                {
					dodgeReplaceWithCommand = cmd;
					break;
                }
            }
			if (cmd is BDealDamageCommand)
            {
				BDealDamageCommand dealDamageCommand = cmd as BDealDamageCommand;
				if (dealDamageCommand.isDodgeCounter)
                {
					dodgeReplaceWithCommand = cmd;
					break;
                }
            }
        }
		if (dodgeReplaceWithCommand != null)
        {
			// Repeat commands such as DOT and HealthRegen were already registered on the target's
			// turn when they were created, so they must be taken off it or they would still run
			// after the dodge.
			foreach (BBaseCommand cmd in applyToUnit.actions)
            {
				if (cmd is BRepeatTurnsCommand)
                {
					applyToUnit.unitModel.turn.repeatTurnCommands.Remove(cmd as BRepeatTurnsCommand);
                }
            }
			// Duration commands in the entry are likewise taken off the target's turn list before
			// the entry is reduced.
			foreach (BBaseCommand cmd in applyToUnit.actions)
            {
				if (cmd is BDurationCommand)
                {
					applyToUnit.unitModel.turn.durationCommands.Remove(cmd as BDurationCommand);
                }
            }
			// The entry ends up with that single dodge or dodge-counter command as its only
			// action.
			applyToUnit.actions.Clear();
			applyToUnit.actions.Add(dodgeReplaceWithCommand);
		}
	}

	/// <summary>
	/// Single-group variant: one pass over one apply group with no instanceCount loop, so the
	/// result holds one committed group. The target lookup, retry and null return follow the same
	/// rules as the other overload.
	/// </summary>
	public BApplySkillModel BuildFromSkillModel(BSkillModel skill, SkillApplyToGroup applyGroup)
	{
		Start(skill.owner, skill.SkillCode, skill.activateIndex);

		List<BUnitModel> targets = new List<BUnitModel>();

		BTargetingModel.GetTargets(skill.owner.CombatModel.random, skill.owner, skill, targets, applyGroup, true);

			if (targets.Count == 0)
			{
				BTargetingModel.GetTargets(skill.owner.CombatModel.random, skill.owner, skill, targets, applyGroup, false);
			}

			if (!applyGroup.optional && targets.Count == 0)
			{
				return null;
			}

			int targetIndex = 0;
			foreach (BUnitModel target in targets)
			{
				StartTarget(target, targetIndex, targets.Count);

				ProcessEffects(target, skill, applyGroup);

				EndTarget();

				++targetIndex;
			}

			NextApplyTo();

		return Build();
    }

	/// <summary>
	/// Rolls a setting through the skill asset, passing skill.random, the owner's level and the
	/// skill level; every numeric effect value in this class comes through here.
	/// </summary>
	float CalcFieldValue(BSkillModel skill, SkillSettingType settingType)
	{
		return skill.skillAsset.settings.Roll(skill.random, settingType, skill.owner.level, skill.skillLevel);
	}

	bool GetIsPercent(BSkillModel skill, SkillSettingType settingType)
	{
		return skill.skillAsset.settings.GetIsPercent(settingType);
	}

	/// <summary>
	/// Adds cmd directly when there is no duration setting; otherwise it wraps cmd in a
	/// BDurationCommand. Stuns get extra handling first: an immune target gets nothing at all, and
	/// otherwise the duration is cut by stun resistance and then scaled by the average turn
	/// duration. For example, 2 with stun resistance 0.25 gives 1.5, and an average turn of 0.5
	/// gives 0.75, before increaseDuration is added.
	/// </summary>
	void AddDurationCommand(BSkillModel skill, BUnitModel target, SkillSettingType durationSettingType, BBaseCommand cmd)
	{
		if (durationSettingType == SkillSettingType.None)
		{
			applyToUnit.actions.Add(cmd);
		}
		else
		{
			float duration = CalcFieldValue(skill, durationSettingType);

			if (cmd is BStunCommand)
            {
				// Returns before anything is appended, so the entry shows no sign of the attempted
				// stun.
				if (target.stats.immuneToStunnedCount > 0)
                {
					// no stun
					return;
                }
				duration -= duration * target.stats.resistance.stun;

				// Averages below 0.1 scale by a fixed 0.1, averages from 0.1 up to 1 scale by the
				// average itself, and averages of 1 or more leave the duration unchanged.
				float averageTurnDuration = turn.owner.CombatModel.averageTurnDuration;
				float reduceFraction = 0.1f;
				if (averageTurnDuration < reduceFraction)
                {
					duration *= reduceFraction;
                }
				else if (averageTurnDuration < 1)
                {
					duration *= averageTurnDuration;
				}

				// A stun that lands lets the target answer with counter damage of type Stun aimed
				// at the skill owner.
				AddCounterDamage(skill.owner, target, target, skill, false, DamageType.Stun);
            }

			// The skill's duration bonus is added after resistance and scaling, so neither of them
			// reduces it.
			duration += skill.stats.increaseDuration;

			cmd.UpdateDebugInfo();

			BDurationCommand durationCmd = new BDurationCommand();
			durationCmd.Init(target, cmd, duration);
			applyToUnit.actions.Add(durationCmd);

		}
	}

	/// <summary>
	/// Same wrapping as AddDurationCommand but without the stun handling, and it reads the duration
	/// setting from the effect itself.
	/// </summary>
	void AddCommand(EffectModelDef effect, BSkillModel skill, BUnitModel target, BBaseCommand cmd)
	{
		if (effect.durationSkillSetting == SkillSettingType.None)
		{
			applyToUnit.actions.Add(cmd);
		}
		else
		{
			float duration = CalcFieldValue(skill, effect.durationSkillSetting);

			duration += skill.stats.increaseDuration;

			cmd.UpdateDebugInfo();

			BDurationCommand durationCmd = new BDurationCommand();
			durationCmd.Init(target, cmd, duration);
			applyToUnit.actions.Add(durationCmd);
		}
	}

	/// <summary>
	/// Maps an effect param to its setting and rolls it; a param that maps to None gives
	/// defaultValue without a roll.
	/// </summary>
	float CalcFieldParamValue(BSkillModel skill, EffectModelDef effect, EffectModelParamType paramType, float defaultValue = 0f)
	{
		SkillSettingType settingType = effect.GetParam(paramType);
		if (settingType == SkillSettingType.None)
		{
			return defaultValue;
		}

		return CalcFieldValue(skill, settingType);
	}

	/// <summary>
	/// True when the param maps to a real setting. HasFieldParamField below asks the effect
	/// directly with HasParam instead.
	/// </summary>
	bool HasFieldParamValue(BSkillModel skill, EffectModelDef effect, EffectModelParamType paramType)
	{
		SkillSettingType settingType = effect.GetParam(paramType);
		if (settingType == SkillSettingType.None)
		{
			return false;
		}

		return true;
	}

	bool HasFieldParamField(BSkillModel skill, EffectModelDef effect, EffectModelParamType paramType)
	{
		return effect.HasParam(paramType);
	}

	/// <summary>
	/// Same as CalcFieldParamValue for condition params; AddEffectAction uses it for Chance with a
	/// default of 1.
	/// </summary>
	float CalcFieldConditionValue(BSkillModel skill, EffectModelDef effect, EffectModelConditionParamType paramType, float defaultValue = 0f)
	{
		SkillSettingType settingType = effect.GetCondition(paramType);
		if (settingType == SkillSettingType.None)
		{
			return defaultValue;
		}

		return CalcFieldValue(skill, settingType);
	}

	/// <summary>
	/// Lets target hit back at attacker with counter damage. Nothing is added for a counter hit, or
	/// when the current entry already holds a counter, so each target entry gets at most one batch
	/// of counters. The counter command goes into the same entry as the original hit, with the
	/// counter skill's damage aimed at attacker.
	/// </summary>
	void AddCounterDamage(BUnitModel attacker, BUnitModel target, BUnitModel dealDamageToTarget, BSkillModel skill, bool fromCounter, DamageType damageType)
	{
		if (fromCounter) return;

		// This check runs once before the loop, so every counter in the list found below adds its
		// own command.
		foreach (BBaseCommand applyCommand in applyToUnit.actions)
		{
			BDealDamageCommand dealDamageCommand = applyCommand as BDealDamageCommand;
			if (dealDamageCommand != null)
			{
				if (dealDamageCommand.isCounter)
				{
					// dont add counter if original damage was counter
					return;
				}
			}
		}

		// Counters are looked up by the incoming damage type: the main type, each bonus type, or
		// Stun for a landed stun.
		List<BCounterDamage> counters = target.stats.GetCounterDamage(damageType);
        foreach (var counter in counters)
		{
            int counterDamage = counter.damage;
			BSkillModel targetCounterSkill;
			SkillApplyToGroup targetApplyGroup;
			EffectModelDef counterDamageEffect;
			// The counter's skill and effect come from the target's own CounterDamageType skill;
			// without one, that counter adds nothing.
			if (target.GetSkillWithOp(EffectModelOp.CounterDamageType, out targetCounterSkill, out targetApplyGroup, out counterDamageEffect))
			{
				// The roles swap: the original attacker is the target, the original target is the
				// attacker, fromCounter is true, and counterDamage replaces the rolled base value.
				BDealDamageCommand newDealDamage = AddDamage(targetApplyGroup, targetCounterSkill, attacker, counterDamageEffect, target, true, counterDamage, 1f);
				if (newDealDamage == null)
					return;

				// Marking it as a counter stops later AddCounterDamage calls for this entry, such
				// as those made for bonus damage types.
				newDealDamage.isCounter = true;
			}
		}
	}

	/// <summary>
	/// A target with counter damage and a DodgeCounter skill answers a dodge with damage instead of
	/// a plain dodge; a counter that is itself dodged adds nothing, and no plain dodge is recorded
	/// either. Without a DodgeCounter skill the dodge is a plain dodge.
	/// </summary>
	void AddDodge(BUnitModel attacker, BUnitModel target, BUnitModel dealDamageToTarget, BSkillModel skill, bool fromCounter)
	{
		// Uses the overload without a damage type; a result of zero, or a dodge during a counter,
		// falls through to a plain dodge.
		int counterDamage = target.stats.GetCounterDamage();
		if (counterDamage > 0 && !fromCounter)
		{
			BSkillModel targetDodgeCounterSkill;
			SkillApplyToGroup targetApplyGroup;
			EffectModelDef dodgeCounterEffect;
			if (target.GetSkillWithOp(EffectModelOp.DodgeCounter, out targetDodgeCounterSkill, out targetApplyGroup, out dodgeCounterEffect))
			{
				BDealDamageCommand newDealDamage = AddDamage(targetApplyGroup, targetDodgeCounterSkill, attacker, dodgeCounterEffect, target, true, counterDamage, 1f);
				if (newDealDamage == null)
					return;

				// ProcessEffects looks for this flag and keeps this command as the entry's only
				// action.
				newDealDamage.isDodgeCounter = true;
			}
			else
			{
				AddBasic(BBasicActionType.Dodge);
			}
		}
		else
		{
			AddBasic(BBasicActionType.Dodge);
		}
	}

	/// <summary>
	/// Adds one damage command from the attacker to target and returns it, or returns null when the
	/// hit is dodged. attackerRef is only set for counters, where the countering unit hits back
	/// with its own skill. The damage passes through, in order: dodge, defense changes, a
	/// true-damage roll, crit, base value, attacker and defender modifiers, split percent, the
	/// low-HP bonus, clamping, the crit multiplier, extra damage taken, armor scaling and
	/// resistance, and finally rounding. Bonus, reflect, vampire, immunity and counter parts are
	/// attached after that.
	/// </summary>
	BDealDamageCommand AddDamage(SkillApplyToGroup applyGroup, BSkillModel skill, BUnitModel target, EffectModelDef effect, BUnitModel attackerRef = null, bool fromCounter = false, int counterDamage = 0, float damagePercent = 1f)
	{
		BUnitModel skillOwnerRef = skill.owner;
		BUnitModel targetRef = target;
		// For a normal hit the skill owner attacks; for a counter the unit passed as attackerRef
		// does.
		BUnitModel attackerTargetRef = (attackerRef == null) ? skillOwnerRef : attackerRef;

		attackerTargetRef.CombatModel.DebugMessage("############# Start attack :" + attackerTargetRef.unitCode + " attacking " + target.unitCode);

		// The target's one-shot dodge bonus is used and cleared on every call, including calls
		// where dodging is later ruled out. For example, dodge 0.1 plus a bonus of 0.2 minus the
		// attacker's 0.05 gives 0.25, and a roll of 0.2 dodges.
		float dodgeChance = targetRef.stats.dodgeChance + targetRef.stats.nextTurnIncreasesDodgeChance;
		targetRef.stats.nextTurnIncreasesDodgeChance = 0;
		dodgeChance -= attackerTargetRef.stats.reduceEnemyDodgeChanceBonus;
		// The roll is drawn even for stunned targets and counters, so every call advances the
		// combat random sequence.
		float chance = skill.owner.CombatModel.random.Range(0f, 1f);
		bool dodge = chance <= dodgeChance;
		// Stunned targets and counter hits cannot dodge.
		if (target.IsStunned() || fromCounter)
        {
			dodge = false;
        }
		if (dodge)
		{
			// A successful dodge roll is ignored for undodgeable effects and for AOE skills, and
			// the hit goes on in full.
			bool undodgeable = HasFieldParamValue(skill, effect, EffectModelParamType.Undodgeable);
			bool attackIsAoe = skill.skillAsset.IsAOEAttack();
			if (!undodgeable && !attackIsAoe)
			{
				AddDodge(attackerTargetRef, target, targetRef, skill, fromCounter);
				return null;
			}
		}

		float attackerAttack = attackerTargetRef.stats.attack;
		float targetDefense = targetRef.stats.defense;

        // Percent defense reduction; for example, defense 40 with 0.25 becomes 30. A zero-defense
        // effect on the target then overrides it.
        float lowerTargetDefence = targetDefense * attackerTargetRef.stats.reduceTargetsDefenceOnAttackPercent;
        if (lowerTargetDefence > 0)
        {
			attackerTargetRef.CombatModel.DebugMessage("Dec defence (reduceTargetsDefence:" + attackerTargetRef.stats.reduceTargetsDefenceOnAttackPercent.ToString("0.0%") + ") " + targetDefense.ToString("N1") + "-" + lowerTargetDefence.ToString("N1") + " = " + (targetDefense - lowerTargetDefence).ToString("N1") + " (new def). " + attackerTargetRef.unitCode + " attacking " + target.unitCode);
            targetDefense -= lowerTargetDefence;
        }

        if (targetRef.stats.zeroDefenseCount > 0)
        {
			attackerTargetRef.CombatModel.DebugMessage("Zero defense");
            targetDefense = 0;
        }

        DamageType damageType = effect.damageType;

		// A successful true-damage roll replaces the effect's damage type for the rest of the
		// calculation, including the penetration, reflect and counter lookups.
		if (attackerTargetRef.stats.trueDamageChance > 0)
		{
            if (skill.owner.CombatModel.random.Range(0f, 1f) <= attackerTargetRef.stats.trueDamageChance)
            {
                damageType = DamageType.TrueDamage;
            }
        }

		bool highResistance = false;

		float critChance = attackerTargetRef.stats.critChance;

        // The effect's IncreaseCritHitChance param adds to the attacker's crit chance; the check
        // below uses strict less-than, so a chance of 0 never crits.
        critChance += CalcFieldParamValue(skill, effect, EffectModelParamType.IncreaseCritHitChance);

        float chanceCrit = skill.owner.CombatModel.random.Range(0f, 1f);
        bool crit = chanceCrit < critChance;
		attackerTargetRef.CombatModel.DebugMessage("critChance: " + critChance.ToString("0%"));
        // Crit immunity is checked after the roll, so the random draw still happens.
        if (targetRef.stats.immuneToCritsCount > 0)
        {
            crit = false;
        }
		
		// The main setting is rolled even for counters and then replaced by counterDamage.
		float effectValue = CalcFieldValue(skill, effect.mainSkillSetting);
		if (fromCounter)
		{
			effectValue = counterDamage;
		}

		// Gives a multiplier of 1 when the effect has no IncreaseStunnedDamage param.
		float increaseStunnedDamage = 1 + CalcFieldParamValue(skill, effect, EffectModelParamType.IncreaseStunnedDamage);

		// Attacker-side modifiers use the skill owner's stats; for counters the skill is the
		// countering unit's, so its owner is the counter attacker.
		effectValue = skillOwnerRef.stats.CalcAttackerDamage(skill, effectValue, targetRef, increaseStunnedDamage, true);

		effectValue = targetRef.stats.CalcDefenderDamage(attackerTargetRef, effectValue);

		// Below 1 only for DistributeDamage; for example, 3 targets give each target a third.
		effectValue *= damagePercent;

		// Bonus damage when HP is below a threshold; the presence of the HpOfAttacker param
		// decides whose HP is checked. For example, a threshold of 0.3 and a bonus of 0.5 with the
		// target at 20% HP multiply the damage by 1.5.
		float moreDamageIfHPLessThan_hp = CalcFieldParamValue(skill, effect, EffectModelParamType.MoreDamageIfHPLessThan_hp);
		if (moreDamageIfHPLessThan_hp > 0)
		{
			bool hasHpOfAttackerParam = HasFieldParamField(skill, effect, EffectModelParamType.MoreDamageIfHPLessThan_hpOfAttacker);
			float moreDamageIfHPLessThan_damage = CalcFieldParamValue(skill, effect, EffectModelParamType.MoreDamageIfHPLessThan_damage);

			if ((hasHpOfAttackerParam && attackerTargetRef.HPPercent < moreDamageIfHPLessThan_hp) || (!hasHpOfAttackerParam && target.HPPercent < moreDamageIfHPLessThan_hp))
			{
				Debug.Log((hasHpOfAttackerParam ? "Attacker HP " : "Target HP ") + (hasHpOfAttackerParam ? attackerTargetRef.HPPercent.ToString("0%") : target.HPPercent.ToString("0%")) + " < " + moreDamageIfHPLessThan_hp.ToString("0%") + " => Inc damage " + moreDamageIfHPLessThan_damage.ToString("0%"));
				effectValue *= (1 + moreDamageIfHPLessThan_damage);
			}
		}

		// Clamped before the crit multiplier, so a crit never turns negative damage into damage.
		if (effectValue < 0)
		{
			effectValue = 0;
		}

		if (crit)
		{
			effectValue *= attackerTargetRef.stats.critDamageMultiplier;
		}

        // Snapshot after crit but before the target's extra-damage percent; the one-shot
        // next-attack reflect below is based on it.
        float rawDamage = effectValue;

        // extra damage for enemy
        if (targetRef.stats.receiveMoreDamagePercent > 0)
        {
            // For example, 100 damage with receiveMoreDamagePercent 0.2 adds 20, giving 120.
            float increasedDamage = (effectValue * targetRef.stats.receiveMoreDamagePercent);            
			attackerTargetRef.CombatModel.DebugMessage("receiveMoreDamage " + increasedDamage.ToString("N2"));
            effectValue += increasedDamage;
        }

        // no damage on dodge. see above

        float updateAttack = DataAsset.Instance.def.formulas.UpdateAttackerAttack(attackerTargetRef.level, targetRef.level, attackerAttack);
        // Computed from the unmodified attack and the adjusted defense, and logged as a percentage
        // after adding 1.
        float attackDefenseDamageMultiplier = DataAsset.Instance.def.formulas.CalcAttackDefenseDamageMultiplier(attackerAttack, targetDefense);
		attackerTargetRef.CombatModel.DebugMessage("Attack/Def Damage Multiplier: " + (attackDefenseDamageMultiplier + 1).ToString("0.0%"));

        // The attacker's penetration for the final damage type plus the effect's Penetration
        // param; it is passed to CalcDamage below.
        float penetration = attackerTargetRef.stats.penetration.GetRes(damageType) + CalcFieldParamValue(skill, effect, EffectModelParamType.Penetration);

		// Adds damage in proportion to the target's physical resistance, capped at resistanceCap.
		// For example, 100 damage with resistance 0.6 and a cap of 0.5 gives 150.
		if (effect.HasParam(EffectModelParamType.IncreaseDamageByTargetsArmorPercent))
		{
			float physicalRes = target.stats.resistance.physical;
			physicalRes = Mathf.Min(physicalRes, GameConstantsDef.Instance.resistanceCap);
			effectValue += effectValue * physicalRes;
		}

        // Resistance and level scaling happen here, and highResistance is reported back for the
        // command.
        effectValue = target.CalcDamage(effectValue, attackerTargetRef.level, targetRef.level, attackerAttack, targetDefense, damageType, out highResistance, penetration);

		// Rounded up, so 12.1 becomes 13. The unrounded value is still used for percent bonuses
		// and vampire heal below.
		int damageRounded = Mathf.CeilToInt(effectValue);
		bool ignoredHighResistance = false;

		// The command is appended to the entry now, so it comes before any counter commands that
		// the steps below add.
		BDealDamageCommand dealDamageCommand = AddDealDamage(skill, damageType, damageRounded, crit, highResistance);
		dealDamageCommand.applyDamageToUnit = targetRef;
		dealDamageCommand.attacker = attackerTargetRef;

		// Each bonus is either a flat amount or a percent of the unrounded post-resistance damage,
		// and it gets the crit multiplier again. It is resisted separately using the attacker's
		// raw attack and the target's raw defense. An Undefined bonus type takes the hit's type.
		foreach (BUnitModelStatsBonusDamage bonusDamage in attackerTargetRef.stats.bonusDamageList)
		{
			float bonusDamageAmount = bonusDamage.isPercent ? effectValue * bonusDamage.amount : bonusDamage.amount;

			if (crit)
            {
                bonusDamageAmount *= attackerTargetRef.stats.critDamageMultiplier;
            }

			DamageType bonusDamageType = bonusDamage.damageType == DamageType.Undefined ? damageType : bonusDamage.damageType;

			float penetrationBonus = attackerTargetRef.stats.penetration.GetRes(bonusDamageType);

			bonusDamageAmount = target.CalcDamage(bonusDamageAmount, attackerTargetRef.level, targetRef.level, attackerTargetRef.stats.attack, targetRef.stats.defense, bonusDamageType, out ignoredHighResistance, penetrationBonus);
			dealDamageCommand.AddBonusDamage(Mathf.CeilToInt(bonusDamageAmount), bonusDamageType);

			// A counter is checked for each bonus type, but once one counter is in the entry the
			// later checks add nothing.
			AddCounterDamage(attackerTargetRef, target, targetRef, skill, fromCounter, bonusDamageType);
		}

        // These bonuses apply only when the final damage type matches, and they skip crit and
        // resistance.
        foreach (BUnitModelStatsBonusDamage bonusDamage in attackerTargetRef.stats.bonusDamageForAttackType)
        {
            if (bonusDamage.damageType == damageType)
            {
                float bonusDamageAmount = bonusDamage.isPercent ? effectValue * bonusDamage.amount : bonusDamage.amount;
                dealDamageCommand.AddBonusDamage(Mathf.CeilToInt(bonusDamageAmount), damageType);
            }
        }

        // reflect damage
        float reflectDamage = CalcFieldParamValue(skill, effect, EffectModelParamType.RefrectDamage);
        // Reflects a fraction of the rounded damage back at the attacker. For example, 50 damage
        // with 0.2 reflects 10 before the attacker's resistance; nothing is added when the type is
        // Undefined.
        if (reflectDamage > 0)
        {
            DamageType extraDamageType = damageType;
			float reflectAmount = Mathf.CeilToInt(damageRounded * reflectDamage);
            float reflectPenetration = attackerTargetRef.stats.penetration.GetRes(extraDamageType);
            reflectAmount = attackerTargetRef.CalcRes(reflectAmount, extraDamageType, out ignoredHighResistance, reflectPenetration);
			if (extraDamageType != DamageType.Undefined)
			{
				dealDamageCommand.AddReflectDamage(Mathf.CeilToInt(reflectAmount), extraDamageType);
			}
        }
        // The target's one-shot reflect uses rawDamage, skips resistance, and is cleared once it
        // has been applied.
        float nextAttackReflectDamage = targetRef.stats.nextAttackReflectDamagePercent;
        if (nextAttackReflectDamage > 0)
        {
			dealDamageCommand.AddReflectDamage(Mathf.CeilToInt(rawDamage * nextAttackReflectDamage), damageType);
			targetRef.stats.nextAttackReflectDamagePercent = 0;
        }
        // Melee reflects apply only when the apply group selects melee targets; each entry is flat
        // or a percent of the rounded damage and is resisted by the attacker.
        if (applyGroup.selection == SelectionFilter.Melee)
        {
            foreach (BUnitModelStatsReflect meleeReflect in targetRef.stats.reflectMeleeAttacks)
            {
                float revAmount = meleeReflect.isPercent ? damageRounded * meleeReflect.amount : meleeReflect.amount;
                DamageType revDamageType = meleeReflect.damageType == DamageType.Undefined ? damageType : meleeReflect.damageType;
                float revPenentration = attackerTargetRef.stats.penetration.GetRes(revDamageType);
                revAmount = attackerTargetRef.CalcRes(revAmount, revDamageType, out ignoredHighResistance, revPenentration);
                dealDamageCommand.AddReflectDamage(Mathf.CeilToInt(revAmount), revDamageType);
            }
        }
        // General reflects trigger only for Stun, Fire and Lightning damage.
        foreach (BUnitModelStatsReflect reflect in targetRef.stats.reflectAttacks)
		{
			if (damageType == DamageType.Stun || damageType == DamageType.Fire || damageType == DamageType.Lightning)
			{
				float revAmount = reflect.isPercent ? damageRounded * reflect.amount : reflect.amount;
				DamageType revDamageType = reflect.damageType == DamageType.Undefined ? damageType : reflect.damageType;
				float revPenentration = attackerTargetRef.stats.penetration.GetRes(revDamageType);
				revAmount = attackerTargetRef.CalcRes(revAmount, revDamageType, out ignoredHighResistance, revPenentration);
				dealDamageCommand.AddReflectDamage(Mathf.CeilToInt(revAmount), revDamageType);
			}
		}

		// Adds vampire bonuses from the owner's passive skills whose apply group lists no skills,
		// meaning all skills, or lists this skill's code.
		float bonusVampire = 0;
		foreach (BSkillModel passiveSkill in skill.owner.passiveSkills)
        {
			foreach (SkillApplyToGroup applyToGroup in passiveSkill.skillAsset.applyTo)
			{
				bool modifiesAttack = applyToGroup.skills.Count == 0 || applyToGroup.skills.Contains(skill.SkillCode);
				if (modifiesAttack)
				{
					foreach (EffectModelDef effectModelDef in applyToGroup.effects)
					{
						if (effectModelDef.op == EffectModelOp.IncreaseVampireHeal)
						{
							bonusVampire += passiveSkill.CalcFieldValue(effectModelDef.mainSkillSetting);
						}
					}
				}
			}
		}

		// The heal is a share of the unrounded post-resistance main damage, without bonus damage,
		// and is zeroed when the owner's healing is disabled.
		float vampireHeal = CalcFieldParamValue(skill, effect, EffectModelParamType.VampireHeal) + bonusVampire;
		if (skill.owner.stats.IsHealingDisabled())
        {
			vampireHeal = 0;
		}
		if (vampireHeal > 0)
		{
			dealDamageCommand.vampireHealToAttacker = Mathf.CeilToInt(effectValue * vampireHeal);
		}

		attackerTargetRef.CombatModel.DebugMessage("############# End attack");

        // Each immune hit uses up one charge and zeroes the main and bonus damage; reflect parts
        // and vampire heal stay on the command.
        if (target.stats.immuneToDamageCount > 0)
        {
            target.stats.immuneToDamageCount--;
            dealDamageCommand.isImmuneToDamage = true;
            dealDamageCommand.bonusDamage.Clear();
            dealDamageCommand.damageAmount = 0;
            dealDamageCommand.highResistance = false;
        }

        // A one-shot increase taken from the attacker after the immunity check; for example, 40
        // with 0.25 becomes 50, and 0 stays 0.
        float increaseDamageAttack = attackerTargetRef.stats.PopIncreasedDamageForAttack();
        if (increaseDamageAttack > 0)
        {
            dealDamageCommand.damageAmount += Mathf.CeilToInt(dealDamageCommand.damageAmount * increaseDamageAttack);
        }

        // The counter for the main damage type is added last, after all parts of the hit are in
        // place.
        AddCounterDamage(attackerTargetRef, target, targetRef, skill, fromCounter, damageType);
        return dealDamageCommand;
	}

	/// <summary>
	/// Turns one effect into commands for the current target. It returns false only when an attack
	/// is dodged (DealDamage, DistributeDamage or DOT), which tells ProcessEffects to skip the
	/// remaining effects. An effect that fails its Chance roll is skipped but returns true; for
	/// example, chance 0.3 with a roll of 0.5 adds nothing and the next effect still runs.
	/// </summary>
	bool AddEffectAction(SkillApplyToGroup applyGroup, BSkillModel skill, BUnitModel target, EffectModelDef effect)
	{
        BUnitModel skillOwnerRef = skill.owner;

        float effectChance = CalcFieldConditionValue(skill, effect, EffectModelConditionParamType.Chance, 1);
        if (skill.owner.CombatModel.random.Range(0f, 1f) > effectChance)
        {
            return true;
        }

		switch (effect.op)
		{
			case EffectModelOp.DealDamage:
				if (AddDamage(applyGroup, skill, target, effect) == null)
					return false;
				break;
			case EffectModelOp.DistributeDamage:
				{
					// targetCount was set by StartTarget for the current pass.
					float damagePercent = 1f / targetCount;
					if (AddDamage(applyGroup, skill, target, effect, null, false, 0, damagePercent) == null)
						return false;
				}
				break;
			case EffectModelOp.Heal:
				{
					// A percent heal is taken of the target's maxHP. The caster's flat bonus is
					// added first and the percent bonus then multiplies the sum; for example, 10%
					// of 500 is 50, plus 5 is 55, times 1.2 is 66.
					float healAmount = CalcFieldValue(skill, effect.mainSkillSetting);

					float gain = GetIsPercent(skill, effect.mainSkillSetting) ? (target.maxHP * healAmount) : healAmount;

                    gain += skillOwnerRef.stats.extraHealHP;
                    gain *= 1 + skillOwnerRef.stats.extraHealPercent;
                    // A negative total becomes 1, while a total of exactly 0 stays 0.
                    if (gain < 0)
                    {
                        gain = 1;
                    }

                    AddHeal(skill, Mathf.CeilToInt(gain));
				}
				break;
			case EffectModelOp.IncreaseArmor:
				{
					BIncreaseArmorCommand cmd = new BIncreaseArmorCommand();
					float armorAmount = CalcFieldValue(skill, effect.mainSkillSetting);
                    cmd.Init(armorAmount);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
           case EffectModelOp.ReduceDamageReceived:
                {
                    BReduceDamageReceivedCommand cmd = new BReduceDamageReceivedCommand();
                    float damageAmount = CalcFieldValue(skill, effect.mainSkillSetting);
                    cmd.Init(damageAmount);
                    AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
                }
                break;
            case EffectModelOp.ReduceTargetsResistance:
                {
					BReduceResistanceCommand cmd = new BReduceResistanceCommand();
                    float resistanceAmount = CalcFieldValue(skill, effect.mainSkillSetting);

					BSkillModel ownerIncreaseReduceSkill;
					SkillApplyToGroup increaseReduceApplyGroup;
					EffectModelDef debuffReduceResistanceEffect;
					// The owner's BuffReduceTargetsResistance bonus counts only when its apply
					// group lists this skill explicitly; an empty list does not match here, unlike
					// the vampire bonus.
					if (skill.owner.GetSkillWithOp(EffectModelOp.BuffReduceTargetsResistance, out ownerIncreaseReduceSkill, out increaseReduceApplyGroup, out debuffReduceResistanceEffect) && increaseReduceApplyGroup.skills.Contains(skill.SkillCode))
					{
						float resistanceBuff = CalcFieldValue(ownerIncreaseReduceSkill, debuffReduceResistanceEffect.mainSkillSetting);
						resistanceAmount += resistanceBuff;
					}

                    cmd.Init(effect.damageType, resistanceAmount);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.ReduceTargetsArmor:
				{
					BReduceArmorCommand cmd = new BReduceArmorCommand();
					float armorAmount = CalcFieldValue(skill, effect.mainSkillSetting);
					cmd.Init(armorAmount);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.IncreaseDamage:
				{
					BIncreaseDamageCommand cmd = new BIncreaseDamageCommand();
					float increaseDamage = CalcFieldValue(skill, effect.mainSkillSetting);
                    bool isPercent = GetIsPercent(skill, effect.mainSkillSetting);
                    cmd.Init(increaseDamage, isPercent);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.IncreaseDefense:
				{
					BIncreaseDefenseCommand cmd = new BIncreaseDefenseCommand();
					float amount = CalcFieldValue(skill, effect.mainSkillSetting);
					bool isPercent = GetIsPercent(skill, effect.mainSkillSetting);
					// Percent values are converted into a flat amount from the target's current
					// defense when the effect is applied.
					if (isPercent)
					{
						cmd.Init(skill, target.stats.defense * amount, new List<SkillCode>());
                    }
                    else
                    {
						cmd.Init(skill, amount, new List<SkillCode>());
					}
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.ReduceTargetsDefense:
				{
					BReduceDefenseCommand cmd = new BReduceDefenseCommand();
                    float amount = CalcFieldValue(skill, effect.mainSkillSetting);
                    bool isPercent = GetIsPercent(skill, effect.mainSkillSetting);
					if (isPercent)
					{
						amount *= target.stats.defense;
                    }
					cmd.Init(skill, amount);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.IncreaseAttack:
				{
					BIncreaseAttackCommand cmd = new BIncreaseAttackCommand();
					float amount = CalcFieldValue(skill, effect.mainSkillSetting);
					bool isPercent = GetIsPercent(skill, effect.mainSkillSetting);
					if (isPercent)
					{
						cmd.Init(skill, target.stats.attack * amount, new List<SkillCode>());
					}
					else
					{
						cmd.Init(skill, amount, new List<SkillCode>());
					}
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.IncreaseDodgeChance:
				{
					BIncreaseDodgeChanceCommand cmd = new BIncreaseDodgeChanceCommand();
                    float dodgeChance = CalcFieldValue(skill, effect.mainSkillSetting);
					// The skill's own dodge bonus is added, and the apply group's skill list is
					// passed to the command.
					dodgeChance += skill.stats.increaseDodgeChance;
					cmd.Init(dodgeChance, applyGroup.skills);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.ReduceTargetsAttack:
				{
					BReduceAttackCommand cmd = new BReduceAttackCommand();
					float amount = CalcFieldValue(skill, effect.mainSkillSetting);
                    bool isPercent = GetIsPercent(skill, effect.mainSkillSetting);
                    if (isPercent)
                    {
                        amount = target.stats.attack * amount;
                    }
                    cmd.Init(skill, amount, new List<SkillCode>());
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.ReduceTargetsDamage:
				{
					BReduceDamageCommand cmd = new BReduceDamageCommand();
					float amount = CalcFieldValue(skill, effect.mainSkillSetting);
					cmd.Init(amount);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.Slow:
				{
					BSlowCommand cmd = new BSlowCommand();
                    bool isPercent = GetIsPercent(skill, effect.mainSkillSetting);
					cmd.Init(CalcFieldValue(skill, effect.mainSkillSetting), isPercent, skill);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.IncreaseStunnedTargetDamage:
				{
					BIncreaseStunnedTargetDamageCommand cmd = new BIncreaseStunnedTargetDamageCommand();
					float amount = CalcFieldValue(skill, effect.mainSkillSetting);
					bool isPercent = GetIsPercent(skill, effect.mainSkillSetting);
					if (!isPercent)
					{
						// A flat value is logged as an error but is still passed to the command
						// unchanged.
						Debug.LogError("Only % values supported");
					}
					cmd.Init(amount);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.Cure:
				AddCure();
				break;
			case EffectModelOp.ReduceSkillCooldowns:
				{
					BReduceSkillCooldownsCommand cmd = new BReduceSkillCooldownsCommand();
					bool isPercent = GetIsPercent(skill, effect.mainSkillSetting);
					cmd.Init(CalcFieldValue(skill, effect.mainSkillSetting), isPercent, applyGroup.skills);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.Untargetable:
				{
					BUntargetableCommand cmd = new BUntargetableCommand();
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
            case EffectModelOp.Agro:
                {
                    BAgroCommand cmd = new BAgroCommand();
                    AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
                }
                break;
            case EffectModelOp.DisableSoulSkill:
				{
					BDisableSoulSkillCommand cmd = new BDisableSoulSkillCommand();
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.NextAttackExtraDamage:
				{
					float nextAttackExtraDamageAmount = CalcFieldValue(skill, effect.mainSkillSetting);
					bool isPercent = GetIsPercent(skill, effect.mainSkillSetting);

					AddNextAttackExtraDamageCommand(nextAttackExtraDamageAmount, isPercent);
				}
				break;
			case EffectModelOp.NextTurnIncreasesDodgeChance:
				{
					float nextTurnIncreasesDodgeChance = CalcFieldValue(skill, effect.mainSkillSetting);

					AddNextTurnIncreasesDodgeChance(nextTurnIncreasesDodgeChance);
				}
				break;
			case EffectModelOp.ReduceNextAttackDamage:
				{
					float reduceNextAttackDamagePercent = CalcFieldValue(skill, effect.mainSkillSetting);

					AddReduceNextAttackDamage(reduceNextAttackDamagePercent);
				}
				break;
			// Every stun-type command goes through the stun path of AddDurationCommand, which
			// covers immunity, resistance, turn scaling and counter damage.
			case EffectModelOp.FreezeTarget:
				{
					BStunCommand cmd = new BStunCommand();
					cmd.Init(BStunType.Freeze);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.StunTargetPhysical:
				{
					BStunCommand cmd = new BStunCommand();
					cmd.Init(BStunType.Physical);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.TurnIntoToad:
				{
					BStunCommand cmd = new BStunCommand();
					cmd.Init(BStunType.Toad);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.PolymorphTarget:
				{
					BStunCommand cmd = new BStunCommand();
					cmd.Init(BStunType.Polymorph);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.DOT:
				{
					// Rolls its own dodge only when the entry is still empty, that is, when DOT is
					// the first action for this target; after another command, no separate dodge
					// is rolled. This roll has no undodgeable or AOE exemption and also consumes
					// the one-shot dodge bonus.
					if (applyToUnit.actions.Count == 0)
					{
						BUnitModel targetRef = target;
						BUnitModel attackerTargetRef = skillOwnerRef;

						float dodgeChance = targetRef.stats.dodgeChance + targetRef.stats.nextTurnIncreasesDodgeChance;
						targetRef.stats.nextTurnIncreasesDodgeChance = 0;
						dodgeChance -= attackerTargetRef.stats.reduceEnemyDodgeChanceBonus;
						float chance = skill.owner.CombatModel.random.Range(0f, 1f);
						bool dodge = chance <= dodgeChance;
						if (target.IsStunned())
                        {
							dodge = false;
                        }
						if (dodge)
						{
							AddDodge(attackerTargetRef, target, targetRef, skill, false);
							return false;
						}
					}
					// The duration setting is floored, then increaseDuration is added and the sum
					// rounded up; for example, 2.7 becomes 2, and with 0.5 added it becomes 3.
					int repeatCount = Mathf.FloorToInt(CalcFieldValue(skill, effect.durationSkillSetting));
					repeatCount = Mathf.CeilToInt(repeatCount + skill.stats.increaseDuration);
					BDOTCommand repeatCmd = new BDOTCommand();
					repeatCmd.RepeatInit(repeatCount, skill, effect, 1);
					repeatCmd.Init(skill, skillOwnerRef, effect.damageType);
					// Registered on the target's turn right away as well as added to the entry,
					// which is why the dodge cleanup in ProcessEffects removes it again.
					target.turn.AddRepeatTurnCommand(repeatCmd);
					applyToUnit.actions.Add(repeatCmd);
				}
				break;
			case EffectModelOp.HealthRegen:
                {
                    int repeatCount = Mathf.FloorToInt(CalcFieldValue(skill, effect.durationSkillSetting));
                    // The interval defaults to 1, and this repeat count gets no increaseDuration
                    // bonus.
                    int repeatInterval = Mathf.RoundToInt(CalcFieldParamValue(skill, effect, EffectModelParamType.RepeatInterval, 1));
                    BHealthRegenCommand repeatCmd = new BHealthRegenCommand();
                    repeatCmd.RepeatInit(repeatCount, skill, effect, repeatInterval);
                    target.turn.AddRepeatTurnCommand(repeatCmd);
                    applyToUnit.actions.Add(repeatCmd);
                }
				break;
			case EffectModelOp.IncreaseAllResistances:
				{
					BIncreaseResistanceCommand cmd = new BIncreaseResistanceCommand();
					float resistanceAmount = CalcFieldValue(skill, effect.mainSkillSetting);
					cmd.Init(DamageType.AllResistances, resistanceAmount);
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.BonusHealth:
				{
					float healthAmount = CalcFieldValue(skill, effect.mainSkillSetting);
					// For example, 40 with increaseBonusHealthPercent 0.25 becomes 50 after
					// rounding up.
					float healthBonus = healthAmount * skill.stats.increaseBonusHealthPercent;
					if (healthBonus > 0)
					{
						Debug.Log("Bonus health " + healthAmount.ToString() + "+" + healthBonus.ToString());
					}
					healthAmount += healthBonus;
					AddBonusHealthShield(Mathf.CeilToInt(healthAmount));
				}
				break;
			case EffectModelOp.ReflectDamageWhenAttackedNext:
				{
					float amount = CalcFieldValue(skill, effect.mainSkillSetting);
					BReflectDamageWhenAttackedNextCommand cmd = new BReflectDamageWhenAttackedNextCommand();
					cmd.Init(amount);
					applyToUnit.actions.Add(cmd);
				}
				break;
            case EffectModelOp.ReflectMeleeAttacks:
                {
                    BReflectMeleeDamageCommand cmd = new BReflectMeleeDamageCommand();
                    float amount = CalcFieldValue(skill, effect.mainSkillSetting);
                    bool isPercent = GetIsPercent(skill, effect.mainSkillSetting);
                    cmd.Init(amount, effect.damageType, isPercent);
                    AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
                }
                break;
			case EffectModelOp.ExtraDamageForDamageType:
                {
                    BBonusDamageCommand cmd = new BBonusDamageCommand();
                    float amount = CalcFieldValue(skill, effect.mainSkillSetting);
                    bool isPercent = GetIsPercent(skill, effect.mainSkillSetting);
                    cmd.Init(amount, effect.damageType, isPercent);
                    AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
                }
                break;
            case EffectModelOp.InstantlyRemoveActiveSkillCooldowns:
				{
					BInstantlyRemoveActiveSkillCooldownsCommand cmd = null;
					// Removes 1 when the effect has no main setting.
					if (effect.mainSkillSetting != SkillSettingType.None)
					{
						float amount = CalcFieldValue(skill, effect.mainSkillSetting);
						cmd = new BInstantlyRemoveActiveSkillCooldownsCommand(skill, amount, null);
					}
					else
					{
						cmd = new BInstantlyRemoveActiveSkillCooldownsCommand(skill, 1, null);
					}
					applyToUnit.actions.Add(cmd);
				}
				break;
			case EffectModelOp.IncreaseAttackedDamage:
				{
                    BReceiveMoreDamagePercentCommand cmd = new BReceiveMoreDamagePercentCommand();
					float damage = CalcFieldValue(skill, effect.mainSkillSetting);
					cmd.Init(skill, damage, new List<SkillCode>());
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
            case EffectModelOp.ZeroDefense:
                {
                    BZeroDefenseCommand cmd = new BZeroDefenseCommand();
                    cmd.Init();
                    AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
                }
                break;
            case EffectModelOp.SummonOrc:
                {
                    BSummonCommand cmd = new BSummonCommand();
                    int level = Mathf.CeilToInt(CalcFieldValue(skill, effect.mainSkillSetting));
                    TeamMemberDef def = cmd.BuildTeamMemberDef(level, UnitCode.Orc, skillOwnerRef);
                    cmd.Init(def);
                    applyToUnit.actions.Add(cmd);
                }
                break;
            case EffectModelOp.SummonLesserDemon:
                {
                    BSummonCommand cmd = new BSummonCommand();
                    int level = Mathf.CeilToInt(CalcFieldValue(skill, effect.mainSkillSetting));
                    TeamMemberDef def = cmd.BuildTeamMemberDef(level, UnitCode.LesserDemon, skillOwnerRef);
                    cmd.Init(def);
                    applyToUnit.actions.Add(cmd);
                }
                break;
            case EffectModelOp.SummonDragonMinion:
                {
					// Fills each of the three cells in row 0 that are empty or hold a dead unit,
					// sending a dead unit to the graveyard first. Each cell rolls the level
					// separately.
					for (int i = 0; i < 3; i++)
					{
						BUnitModel minion = skillOwnerRef.team.GetUnit(0, i);
						if (minion == null || !minion.IsAlive())
						{
							if (minion != null)
							{
								skillOwnerRef.team.SendUnitsAtCellToGraveyard(0, i);
							}
							BSummonCommand cmd = new BSummonCommand();
							int level = Mathf.CeilToInt(CalcFieldValue(skill, effect.mainSkillSetting));
							TeamMemberDef def = cmd.BuildTeamMemberDef(level, UnitCode.DragonMinion, skillOwnerRef);
							def.row = 0;
							def.column = i;
							cmd.Init(def);
							applyToUnit.actions.Add(cmd);
						}
					}
                }
                break;
            case EffectModelOp.SummonZombie:
                {
                    BSummonCommand cmd = new BSummonCommand();
					// For example, an owner at level 2 would give 0, which is raised to 1.
					int level = skillOwnerRef.level - 2;
					if (level < 1)
                    {
						level = 1;
                    }
                    TeamMemberDef def = cmd.BuildTombstoneTeamMemberDef(level, UnitCode.Zombie, skillOwnerRef);
                    cmd.Init(def);
                    applyToUnit.actions.Add(cmd);
                }
                break;
            case EffectModelOp.Revive:
                {
                    BReviveCommand cmd = new BReviveCommand();
					float amount = CalcFieldValue(skill, effect.mainSkillSetting);
					// maxHP is truncated to an int before scaling; for example, 250.7 becomes 250,
					// and times 0.3 gives 75.
					cmd.Init(Mathf.CeilToInt((int)target.stats.maxHP * amount));
                    applyToUnit.actions.Add(cmd);
                }
                break;
            case EffectModelOp.TargetWeakness:
                {
                    BIncreaseAttackDamageForTargetCommand cmd = new BIncreaseAttackDamageForTargetCommand();
                    float amount = CalcFieldValue(skill, effect.mainSkillSetting);
                    cmd.Init(skillOwnerRef, amount);
                    AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
                }
                break;
            case EffectModelOp.RemoveBuffs:
                {
                    BRemoveBuffsCommand cmd = new BRemoveBuffsCommand();
                    cmd.Init(skill, effect.GetParam(EffectModelParamType.DealDamageForEachBuffRemoved));
                    applyToUnit.actions.Add(cmd);
                }
                break;
            case EffectModelOp.SpawnMage:
                {
                    BSpawnMageCommand cmd = new BSpawnMageCommand();
                    // Built from fixed arguments rather than skill settings.
                    TeamMemberDef def = cmd.BuildTeamMemberDef(1, UnitCode.Mage, 1, 0);
                    cmd.Init(def);
                    applyToUnit.actions.Add(cmd);
                }
				break;
			case EffectModelOp.CoverAllies:
                {
                    BCoverAlliesCommand cmd = new BCoverAlliesCommand();
					cmd.Init(CalcFieldValue(skill, effect.mainSkillSetting));
                    AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
                }
				break;
			case EffectModelOp.GuardOtherPlayers:
				{
					BGuardTargetCommand cmd = new BGuardTargetCommand();
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			case EffectModelOp.GuardWhenNextAllyAttacked:
				{
					BGuardWhenNextAllyAttackedCommand cmd = new BGuardWhenNextAllyAttackedCommand();
					applyToUnit.actions.Add(cmd);
				}
				break;
			case EffectModelOp.MirrorImage:
                {
                    BMirrorImageCommand cmd = new BMirrorImageCommand();
					// For example, Y = 100 with a 0.5 increase gives an image with 150 HP.
					float hpPercent = 1 + skillOwnerRef.stats.increaseMirrorImageHPPercent;
                    int hp = Mathf.CeilToInt(skill.CalcFieldValue(SkillSettingType.Y) * hpPercent);
                    TeamMemberDef def = cmd.BuildTeamMemberDef(skillOwnerRef, hp);
                    cmd.Init(def);
                    AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
                }
				break;
            case EffectModelOp.AddSoulPoints:
                {
                    BAddSoulPointsCommand cmd = new BAddSoulPointsCommand();
                    float amount = CalcFieldValue(skill, effect.mainSkillSetting);
                    cmd.Init(Mathf.CeilToInt(amount));
                    applyToUnit.actions.Add(cmd);
                }
                break;
            case EffectModelOp.SoulPointsDamage:
                {
                    BSoulPointsDamageCommand cmd = new BSoulPointsDamageCommand();
                    float amount = CalcFieldValue(skill, effect.mainSkillSetting);
                    cmd.Init(skill);
                    applyToUnit.actions.Add(cmd);
                }
				break;
			case EffectModelOp.ImmuneToDamageForTurns:
                {
                    BImmuneToDamageCommand cmd = new BImmuneToDamageCommand();
                    int turns = Mathf.CeilToInt(CalcFieldValue(skill, effect.mainSkillSetting));
                    cmd.Init(turns);
                    applyToUnit.actions.Add(cmd);
                }
				break;
			case EffectModelOp.IncreaseAttackDamageForTurns:
                {
                    BIncreaseAttackDamageForTurnsCommand cmd = new BIncreaseAttackDamageForTurnsCommand();
                    // The turn count is the duration setting rounded up and is passed to the
                    // command itself rather than through a duration wrapper.
                    float duration = CalcFieldValue(skill, effect.durationSkillSetting);
                    int turns = Mathf.CeilToInt(duration);
                    float amount = CalcFieldValue(skill, effect.mainSkillSetting);
                    cmd.Init(turns, amount);
                    applyToUnit.actions.Add(cmd);
                }
				break;
			case EffectModelOp.DisableHealTarget:
				{
					BDisableHealTargetCommand cmd = new BDisableHealTargetCommand();
					AddDurationCommand(skill, target, effect.durationSkillSetting, cmd);
				}
				break;
			// Unknown ops only log an error and return true, so the following effects still run.
			default:
				Debug.LogError("NYI " + effect.op);
				break;
		}

		return true;
	}

}
