/*
 * Turns a unit's passive skills into battle commands. CreatePassiveStarSkills goes through every
 * unit of a team. It feeds each learned passive skill into CreatePassiveSkills, adds the stat
 * bonuses of the equipped weapon and armor set, creates the skills those items grant, and then
 * calls FillAllSkills. CreatePassiveSkills builds one BSkillModel for each apply-to entry and
 * collects that entry's targets. For each target and effect it picks a command by effect op, with
 * values rolled from the skill settings using the owner's level and the skill level. A finished
 * command is then stored as an HP-threshold trigger, or it is stored in the target's passive
 * commands and, for untriggered skills, applied at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class BPassiveSkillModelBuilder
{
    /// <summary>
    /// Creates every skill code listed in a gear item's bonus effects as a passive skill at skill
    /// level 5. The fixed level means gear skills roll with level 5 settings whatever the unit's
    /// own skill levels are.
    /// </summary>
    static void AddGearPassiveSkills(BUnitModel unit, GearBonusEffects effects)
    {
        if (effects.passiveSkills.Count > 0)
        {
            foreach (var skillCode in effects.passiveSkills)
            {
                var skillAsset = DataAsset.Instance.def.GetSkill(skillCode);
                CreatePassiveSkills(unit, skillAsset, 5);
            }
        }
    }

    /// <summary>
    /// For each unit, passive skills from the unit's own skill levels are created first, then
    /// weapon bonuses, then armor set bonuses, and FillAllSkills runs last, after all passive
    /// models for that unit are in place.
    /// </summary>
    public static void CreatePassiveStarSkills(BTeamModel team)
    {
        foreach (var unit in team.units)
        {
            var teamMember = unit.teamMember;

            foreach (var skillLevel in teamMember.skills)
            {
                // Only passive skill assets are handled here, so active skills in the same list
                // are skipped.
                if (skillLevel.SkillAsset.skillType != SkillType.Passive) continue;
                // A level of zero or below counts as not learned; CreatePassiveSkills would also
                // return early for it.
                if (skillLevel.level <= 0) continue;
                CreatePassiveSkills(unit, skillLevel.SkillAsset, skillLevel.level);
            }

            if (unit.teamMember.HasWeapon())
            {
                // The star skills above were built before this gear bonus is added to unit.stats.
                // Values they read from stats at creation time therefore miss whatever the bonus
                // adds; this covers EachPointOfDefense max health and percent self defense or
                // attack. The gear skills below are built after the bonus and do see it.
                BUnitModelGearStatsBuff.AddPassiveEffects(unit.stats, teamMember.weapon.weaponDef.bonusEffects);
                AddGearPassiveSkills(unit, teamMember.weapon.weaponDef.bonusEffects);
            }

            if (unit.teamMember.HasArmorSet())
            {
                BUnitModelGearStatsBuff.AddPassiveEffects(unit.stats, teamMember.armorSet.armorDef.bonusEffects);
                AddGearPassiveSkills(unit, teamMember.armorSet.armorDef.bonusEffects);
            }

            // Runs once per unit after all of its passive models have been added to passiveSkills.
            unit.FillAllSkills();
        }
    }

    /// <summary>
    /// Every call draws from skill.random, so two calls for the same setting can return different
    /// values; the roll also depends on the owner's level and the skill level.
    /// </summary>
    static float CalcFieldValue(BSkillModel skill, SkillSettingType settingType)
    {
        return skill.skillAsset.settings.Roll(skill.random, settingType, skill.owner.level, skill.skillLevel);
    }

    /// <summary>
    /// Unlike CalcFieldValue this uses no random source, so the same setting, owner level and skill
    /// level always give the same lower bound.
    /// </summary>
    static float CalcMinFieldValue(BSkillModel skill, SkillSettingType settingType)
    {
        return skill.skillAsset.settings.MinRoll(settingType, skill.owner.level, skill.skillLevel);
    }

    /// <summary>
    /// Upper bound of the same roll range as CalcMinFieldValue, again without drawing from the
    /// random source.
    /// </summary>
    static float CalcMaxFieldValue(BSkillModel skill, SkillSettingType settingType)
    {
        return skill.skillAsset.settings.MaxRoll(settingType, skill.owner.level, skill.skillLevel);
    }

    /// <summary>
    /// Reports whether the setting's value is a fraction to scale by rather than a flat amount; the
    /// command cases below decide how to use that flag.
    /// </summary>
    static bool GetIsPercent(BSkillModel skill, SkillSettingType settingType)
    {
        return skill.skillAsset.settings.GetIsPercent(settingType);
    }

    /// <summary>
    /// Maps an effect parameter to the skill setting that holds its value and rolls it; an effect
    /// without that parameter gets defaultValue and no roll is made.
    /// </summary>
    static float CalcFieldParamValue(BSkillModel skill, EffectModelDef effect, EffectModelParamType paramType, float defaultValue = 0f)
    {
        SkillSettingType settingType = effect.GetParam(paramType);
        if (settingType == SkillSettingType.None)
            return defaultValue;
        return CalcFieldValue(skill, settingType);
    }

    /// <summary>
    /// Returns defaultValue when the effect has no setting for the condition. Callers pass 0 and
    /// treat any result above 0 as "condition present", so a condition that rolls 0 or less acts as
    /// if absent.
    /// </summary>
    static float CalcFieldConditionValue(BSkillModel skill, EffectModelDef effect, EffectModelConditionParamType paramType, float defaultValue = 0f)
    {
        SkillSettingType settingType = effect.GetCondition(paramType);
        if (settingType == SkillSettingType.None)
            return defaultValue;
        return CalcFieldValue(skill, settingType);
    }

    /// <summary>
    /// Builds passive models and their commands for one skill at one level. The shared tail after
    /// the switch decides how each command is used. Cases that leave cmd null, or that continue out
    /// of the switch, skip that tail for the current effect.
    /// </summary>
    public static void CreatePassiveSkills(BUnitModel owner, SkillAsset skillAsset, int skillLevel)
    {
        // Nothing is created for an unlearned skill, not even a BSkillModel entry in
        // passiveSkills.
        if (skillLevel <= 0) return;
        // One BSkillModel is made for each apply-to entry, so a skill with two entries adds two
        // models to the owner's passiveSkills, each with its own targets.
        foreach (var skillApplyAsset in skillAsset.applyTo)
        {
            var model = new BSkillModel();
            model.Init(owner, skillAsset, skillLevel);

            var targets = new List<BUnitModel>();
            // GetTargets fills the list passed in, using the owner's random source for any random
            // choice of targets.
            BTargetingModel.GetTargets(owner.random, owner, model, targets, skillApplyAsset, false);
            // The model is recorded on the owner even when no targets were found.
            owner.passiveSkills.Add(model);
            foreach (var target in targets)
            {
                // Values are rolled inside this loop, so each target and each effect gets its own
                // random roll rather than sharing one.
                foreach (var effect in skillApplyAsset.effects)
                {
                    // A null cmd after the switch means the effect produced nothing to apply or
                    // store.
                    BBaseCommand cmd = null;
                    switch (effect.op)
                    {
                        case EffectModelOp.IncreaseDodgeChance:
                            {
                                var castedCmd = new BIncreaseDodgeChanceCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                // The dodge bonus is given the apply-to entry's skill list along
                                // with the rolled value.
                                castedCmd.Init(value, skillApplyAsset.skills);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.IncreaseArmor:
                            {
                                var castedCmd = new BIncreaseArmorCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                castedCmd.Init(value);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.IncreaseDamage:
                            {
                                float value = CalcFieldValue(model, effect.mainSkillSetting);
                                var isPercent = GetIsPercent(model, effect.mainSkillSetting);
                                // A positive TargetHPLessThanPercent condition turns the bonus
                                // into a conditional stat on the target instead of a command.
                                var targetHpLessThenPercent = CalcFieldConditionValue(model, effect, EffectModelConditionParamType.TargetHPLessThanPercent, 0f);

                                if (targetHpLessThenPercent > 0f)
                                {
                                    if (!isPercent)
                                    {
                                        // The error is logged but the value is still added as if
                                        // it were a percent.
                                        Debug.LogError("Only % supported");
                                    }

                                    target.stats.AddIncDamageIfTargetHpLessThan(targetHpLessThenPercent, value);
                                    // Leaves the switch and skips the shared tail, because the
                                    // bonus now lives in target.stats rather than in a command.
                                    continue;
                                }
                                else
                                {
                                    var castedCmd = new BIncreaseDamageCommand();
                                    // The unconditional bonus is limited to the skills listed in
                                    // the apply-to entry and keeps the percent flag.
                                    castedCmd.applyToSkills = skillApplyAsset.skills;
                                    castedCmd.Init(value, isPercent);
                                    cmd = castedCmd;
                                }
                                break;
                            }
                        case EffectModelOp.IncreaseMaxHealth:
                            {
                                var castedCmd = new BIncreaseMaxHealthCommand();

                                // With EachPointOfDefense the rolled value is a fraction of the
                                // owner's defense, not the target's. For example, owner defense 37
                                // and a roll of 0.5 give 18.5, rounded up to 19 max health.
                                if (effect.HasParam(EffectModelParamType.EachPointOfDefense))
                                {
                                    var defense = model.owner.stats.defense;
                                    var def_percent = CalcFieldValue(model, effect.mainSkillSetting);
                                    var def_inc = Mathf.CeilToInt(defense * def_percent);
                                    castedCmd.Init(def_inc);
                                    cmd = castedCmd;
                                }
                                else
                                {
                                    // A flat max health bonus is rounded up, so a roll of 12.2
                                    // adds 13.
                                    var value = Mathf.CeilToInt(CalcFieldValue(model, effect.mainSkillSetting));
                                    castedCmd.Init(value);
                                    cmd = castedCmd;
                                }

                                break;
                            }


                        case EffectModelOp.IncreaseAllResistances:
                            {
                                var castedCmd = new BIncreaseResistanceCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                // The same resistance command as IncreaseSingleResistance, but
                                // given DamageType.AllResistances instead of the effect's own
                                // damage type.
                                castedCmd.Init(DamageType.AllResistances, value);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.IncreasesTrainingPoints:
                            {
                                // The rolled value is passed to the command unrounded, as are the
                                // gold and crit chance values below.
                                var castedCmd = new BIncreaseTrainingPointsCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                castedCmd.Init(value);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.IncreasesGold:
                            {
                                var castedCmd = new BIncreaseGoldCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                castedCmd.Init(value);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.IncreaseCritChance:
                            {
                                var castedCmd = new BIncreaseCritChanceCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                castedCmd.Init(value);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.IncreaseTrueDamageChance:
                            {
                                var castedCmd = new BIncreaseTrueDamageChanceCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                castedCmd.Init(value);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.IncreaseSingleResistance:
                            {
                                var castedCmd = new BIncreaseResistanceCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                // Applies only to the effect's configured damage type.
                                castedCmd.Init(effect.damageType, value);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.IncreaseSinglePenetration:
                            {
                                // Penetration for one damage type, following the same pattern as
                                // the single resistance case above.
                                var castedCmd = new BIncreasePenetrationCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                castedCmd.Init(effect.damageType, value);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.IncreaseDuration:
                            {

                                var castedCmd = new BIncreaseDurationCommand();
                                // The duration bonus covers only the skills listed in the apply-to
                                // entry.
                                castedCmd.applyToSkills = skillApplyAsset.skills;
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                castedCmd.Init(value);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.IncreaseHealEffect:
                            {
                                var castedCmd = new BIncreaseHealEffectCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                // The percent flag goes to the command, which decides whether the
                                // value scales healing or adds a flat amount.
                                bool is_percent = GetIsPercent(model, effect.mainSkillSetting);
                                castedCmd.Init(value, is_percent);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.ReduceHealEffect:
                            {
                                var castedCmd = new BReduceHealEffectCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                // Same value and percent handling as IncreaseHealEffect, for the
                                // reducing command.
                                bool is_percent = GetIsPercent(model, effect.mainSkillSetting);
                                castedCmd.Init(value, is_percent);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.ReduceSkillCooldowns:
                            {
                                var castedCmd = new BReduceSkillCooldownsCommand();

                                bool isPercent = GetIsPercent(model, effect.mainSkillSetting);

                                // The reduction amount, its percent flag and the affected skills
                                // all come from the same setting and apply-to entry.
                                castedCmd.Init(
                                   CalcFieldValue(model, effect.mainSkillSetting),
                                   isPercent,
                                   skillApplyAsset.skills);

                                cmd = castedCmd;

                                // Only the unconditional form is used here. A positive Chance
                                // condition logs an error and drops the command for this effect.
                                float chance = CalcFieldConditionValue(model, effect, EffectModelConditionParamType.Chance, 0f);
                                if (chance > 0f)
                                {
                                    Debug.LogError("No supported");
                                    cmd = null;
                                    continue;
                                }

                                break;
                            }

                        case EffectModelOp.StartSkillReduceCooldowns:
                            {
                                var castedCmd = new BReduceSkillCooldownsCommand();

                                bool isPercent = GetIsPercent(model, effect.mainSkillSetting);

                                castedCmd.Init(
                                   CalcFieldValue(model, effect.mainSkillSetting),
                                   isPercent,
                                   skillApplyAsset.skills);

                                cmd = castedCmd;

                                // With a positive Chance the command becomes a start-skill chance
                                // trigger on the target. It is not applied or stored as a passive
                                // command. Without a chance it goes through the normal tail.
                                float chance = CalcFieldConditionValue(model, effect, EffectModelConditionParamType.Chance, 0f);
                                if (chance > 0f)
                                {
                                    target.turn.AddStartSkillChanceTrigger(cmd, chance);
                                    cmd = null;
                                    continue;
                                }

                                break;
                            }

                        case EffectModelOp.ReduceTargetsDefense:
                            {
                                var castedCmd = new BReduceDefenseCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                // Converted to an absolute amount from the target's defense at
                                // creation time. For example, defense 40 and a roll of 0.25 give a
                                // reduction of 10 that does not follow later defense changes.
                                castedCmd.Init(model, target.stats.defense * value);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.ReduceReduceTargetsDefense:
                            {
                                var castedCmd = new BReduceReduceDefenseCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                // Non-percent values are logged as unsupported but still passed on
                                // unchanged.
                                bool isPercent = GetIsPercent(model, effect.mainSkillSetting);

                                if (isPercent == false)
                                {
                                    Debug.LogError("Not supported");
                                }

                                castedCmd.Init(model, value, skillApplyAsset.skills);

                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.IncreaseDefense:
                            {
                                var castedCmd = new BIncreaseDefenseCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                bool isPercent = GetIsPercent(model, effect.mainSkillSetting);

                                // With no skill list the bonus is a self stat. A percent roll
                                // becomes an absolute amount from the target's current defense, so
                                // defense 40 and 0.1 give 4, and a flat roll is used as is. With a
                                // skill list the raw value is passed on and is expected to be a
                                // percent.
                                if (skillApplyAsset.skills.Count == 0)
                                {
                                    // only for self
                                    if (isPercent)
                                    {
                                        castedCmd.Init(model, target.stats.defense * value, skillApplyAsset.skills);
                                    }
                                    else
                                    {
                                        castedCmd.Init(model, value, skillApplyAsset.skills);
                                    }
                                }
                                else
                                {
                                    // only for skills
                                    if (isPercent == false)
                                    {
                                        Debug.LogError("Not supported");
                                    }

                                    castedCmd.Init(model, value, skillApplyAsset.skills);
                                }

                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.IncreaseAttack:
                            {
                                var castedCmd = new BIncreaseAttackCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                bool isPercent = GetIsPercent(model, effect.mainSkillSetting);

                                // Same split as IncreaseDefense: with no skill list a percent roll
                                // becomes an absolute amount from the target's current attack, so
                                // attack 80 and 0.25 give 20. With a skill list the raw percent is
                                // passed on.
                                if (skillApplyAsset.skills.Count == 0)
                                {
                                    // only for self
                                    if (isPercent)
                                    {
                                        castedCmd.Init(model, target.stats.attack * value, skillApplyAsset.skills);
                                    }
                                    else
                                    {
                                        castedCmd.Init(model, value, skillApplyAsset.skills);
                                    }
                                }
                                else
                                {
                                    // only for skills
                                    if (isPercent == false)
                                    {
                                        Debug.LogError("Not supported");
                                    }

                                    castedCmd.Init(model, value, skillApplyAsset.skills);
                                }

                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.IncreaseStunnedTargetDamage:
                            {
                                var castedCmd = new BIncreaseStunnedTargetDamageCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                // A flat value only logs an error; it is still given to the
                                // command unchanged.
                                bool isPercent = GetIsPercent(model, effect.mainSkillSetting);

                                // only percent
                                if (isPercent == false)
                                {
                                    Debug.LogError("Only % values supported");
                                }

                                castedCmd.Init(value);
                                cmd = castedCmd;
                                break;
                            }

                        // Breaks without setting cmd, so nothing is applied below.
                        case EffectModelOp.IncreaseVampireHeal:
                            // This op produces no command here, so it is skipped for every target.
                            break;

                        case EffectModelOp.ReduceInitiative:
                            {
                                var castedCmd = new BReduceInitiativeCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                castedCmd.Init(value);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.BonusHealth:
                            {
                                var castedCmd = new BBonusHealthShieldCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                // The shield amount is rounded up to a whole number, so 7.1
                                // becomes 8.
                                castedCmd.Init(Mathf.CeilToInt(value));
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.HealthRegen:
                            {
                                // The regen command is started with turn -1 and repeats once
                                // unless the effect has a duration setting. A duration roll of 2.3
                                // rounds up to 3 repetitions.
                                int currentTurn = -1;
                                BHealthRegenCommand casted_cmd = new BHealthRegenCommand();
                                int repCount = 1;
                                if (effect.durationSkillSetting != SkillSettingType.None)
                                {
                                    repCount = Mathf.CeilToInt(CalcFieldValue(model, effect.durationSkillSetting));
                                }
                                casted_cmd.RepeatInit(currentTurn, model, effect, repCount);
                                // The command is registered as a repeating turn command and is
                                // also set as cmd, so it goes through the shared tail below as
                                // well.
                                target.turn.AddRepeatTurnCommand(casted_cmd);
                                cmd = casted_cmd;
                                break;
                            }

                        case EffectModelOp.WardingSpirits:
                            {
                                var castedCmd = new BWardingSpiritsCommand();
                                // Warding spirits reads the fixed X, Y and Z settings through the
                                // model instead of the effect's main setting; only Y is rounded up
                                // to an integer.
                                var x = model.CalcFieldValue(SkillSettingType.X);
                                var y = Mathf.CeilToInt(model.CalcFieldValue(SkillSettingType.Y));
                                var z = model.CalcFieldValue(SkillSettingType.Z);
                                castedCmd.Init(x, y, z, model);
                                // Like HealthRegen, it is both registered as a repeating turn
                                // command and passed on as cmd to the shared tail.
                                target.turn.AddRepeatTurnCommand(castedCmd);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.DefyDeath:
                            {
                                var castedCmd = new BDefyDeathCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                castedCmd.Init(value);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.ReflectMeleeAttacks:
                            {
                                var castedCmd = new BReflectMeleeDamageCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                bool isPercent = GetIsPercent(model, effect.mainSkillSetting);
                                // The reflected amount keeps its percent flag and the effect's
                                // damage type.
                                castedCmd.Init(value, effect.damageType, isPercent);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.ReflectDamage:
                            {
                                var castedCmd = new BReflectDamageCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                bool isPercent = GetIsPercent(model, effect.mainSkillSetting);
                                castedCmd.Init(value, effect.damageType, isPercent);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.ExtraDamageForDamageType:
                            {
                                var castedCmd = new BBonusDamageForAttackTypeCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                bool isPercent = GetIsPercent(model, effect.mainSkillSetting);
                                // Extra damage is tied to the effect's damage type, with the
                                // percent flag passed through.
                                castedCmd.Init(value, effect.damageType, isPercent);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.FindWeakness:
                            {
                                var castedCmd = new BReduceTargetsDefenseOnAttackPercentCommand();
                                var percent = CalcFieldValue(model, effect.mainSkillSetting);
                                castedCmd.Init(percent);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.AutoReviveOnce:
                            {
                                var castedCmd = new BAutoReviveOnceCommand();
                                var percent = CalcFieldValue(model, effect.mainSkillSetting);
                                // The revive amount is fixed from the target's max HP when the
                                // skill is built. For example, maxHP 250 and a roll of 0.3 give 75
                                // HP.
                                castedCmd.Init(Mathf.CeilToInt(target.maxHP * percent));
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.IncreaseBonusHealthPercent:
                            {
                                var castedCmd = new BIncreaseBonusHealthPercentCommand();
                                var percent = CalcFieldValue(model, effect.mainSkillSetting);
                                // The percent and the apply-to entry's skill list are passed on
                                // together.
                                castedCmd.Init(percent, skillApplyAsset.skills);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.ReduceTargetsAttack:
                            {
                                var castedCmd = new BReduceAttackCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                var isPercent = GetIsPercent(model, effect.mainSkillSetting);

                                if (!isPercent)
                                {
                                    // A flat value is logged with the skill code but is still
                                    // passed to the command unchanged.
                                    Debug.LogError("Passive skill: ReduceTargetsAttack. Only % values supported." + model.SkillCode);
                                }

                                castedCmd.Init(null, value, skillApplyAsset.skills);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.IncreaseAttackedDamage:
                            {
                                var castedCmd = new BReceiveMoreDamagePercentCommand();
                                float value = CalcFieldValue(model, effect.mainSkillSetting);
                                bool isPercent = GetIsPercent(model, effect.mainSkillSetting);

                                if (!isPercent)
                                {
                                    // Same rule as ReduceTargetsAttack: a flat value is logged
                                    // with the skill code and then used unchanged.
                                    Debug.LogError("Passive skill: IncreaseAttackedDamage. Only % values supported." + model.SkillCode);
                                }

                                castedCmd.Init(null, value, skillApplyAsset.skills);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.Heal:
                            {
                                var castedCmd = new BHealCommand();
                                castedCmd.Init(model, 1);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.SpawnMage:
                            {
                                var castedCmd = new BSpawnMageCommand();
                                var teamMember = castedCmd.BuildTeamMemberDef(1, UnitCode.Mage, 1, 0);
                                castedCmd.Init(teamMember);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.IncreaseMirrorImageHPPercent:
                            {
                                var castedCmd = new BIncreaseMirrorImageHPPercentCommand();
                                var percent = CalcFieldValue(model, effect.mainSkillSetting);
                                // The rolled percent is passed to the command unrounded.
                                castedCmd.Init(percent);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.Slow:
                            {
                                var castedCmd = new BSlowCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                bool isPercent = GetIsPercent(model, effect.mainSkillSetting);
                                // The model is passed along with the value and its percent flag.
                                castedCmd.Init(value, isPercent, model);
                                cmd = castedCmd;
                                break;
                            }

                        case EffectModelOp.AddSoulPoints:
                            {
                                var castedCmd = new BAddSoulPointsCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                // Soul points are rounded up to a whole number before the command
                                // gets them.
                                castedCmd.Init(Mathf.CeilToInt(value));
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.NextAttackExtraDamage:
                            {
                                var castedCmd = new BNextAttackExtraDamageCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                // The percent flag tells the command whether the value scales the
                                // next attack or adds a flat amount.
                                var is_percent = GetIsPercent(model, effect.mainSkillSetting);
                                castedCmd.Init(value, is_percent);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.DodgeCounter:
                            {
                                var castedCmd = new BDodgeCounterCommand();
                                // Counter damage keeps the whole min-max range instead of one
                                // rolled value; each bound is rounded up, so 3.2 to 5.0 becomes 4
                                // to 5.
                                var minValue = CalcMinFieldValue(model, effect.mainSkillSetting);
                                var maxValue = CalcMaxFieldValue(model, effect.mainSkillSetting);
                                castedCmd.Init(model, Mathf.CeilToInt(minValue), Mathf.CeilToInt(maxValue));
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.CounterDamageType:
                            {
                                var castedCmd = new BDamageTypeCounterCommand();
                                var minValue = CalcMinFieldValue(model, effect.mainSkillSetting);
                                var maxValue = CalcMaxFieldValue(model, effect.mainSkillSetting);
                                // Same rounded range as DodgeCounter, plus the damage types that
                                // trigger the counter and the damage type it deals.
                                castedCmd.Init(model, Mathf.CeilToInt(minValue), Mathf.CeilToInt(maxValue), effect.conditionDamageTypes, effect.damageType);
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.IncreaseDodgeCounter:
                            {
                                var castedCmd = new BIncreaseDodgeCounterCommand();
                                var value = CalcFieldValue(model, effect.mainSkillSetting);
                                // The rolled value is rounded up before it reaches the command.
                                castedCmd.Init(model, Mathf.CeilToInt(value));
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.ImmuneToCrits:
                            {
                                // Immunity and disabling commands carry no value; simply being
                                // present is the whole effect.
                                var castedCmd = new BImmuneToCritsCommand();
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.ImmuneToStunned:
                            {
                                var castedCmd = new BImmuneToStunnedCommand();
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.DisableHealTarget:
                            {
                                var castedCmd = new BDisableHealTargetCommand();
                                cmd = castedCmd;
                                break;
                            }
                        case EffectModelOp.InstantlyRemoveActiveSkillCooldowns:
                            {
                                var castedCmd = new BInstantlyRemoveActiveSkillCooldownsCommand(model, 1f, null);
                                cmd = castedCmd;
                                break;
                            }

                        // The data goes on the owner's stats even when the target is another unit.
                        // With several targets each pass writes the same values again, because
                        // MinRoll and MaxRoll use no random source.
                        case EffectModelOp.FireOfRebirth:
                            // Stores the skill and its damage range on the owner's stats. cmd is
                            // not set, so nothing is applied below.
                            var fireMinValue = CalcMinFieldValue(model, effect.mainSkillSetting);
                            var fireMaxValue = CalcMaxFieldValue(model, effect.mainSkillSetting);
                            model.owner.stats.fireOfRebirthSkill = model;
                            model.owner.stats.minFireOfRebirthDamage = fireMinValue;
                            model.owner.stats.maxFireOfRebirthDamage = fireMaxValue;
                            break;

                        // Breaks without setting cmd, so nothing is applied below.
                        case EffectModelOp.BuffReduceTargetsResistance:
                            {
                                break;
                            }

                        // An unhandled op is logged and leaves cmd null, so the effect is skipped.
                        default:
                            Debug.LogError("Unknown cmd " + effect.op);
                            break;
                    }

                    // Read before the null check, but only commands that reach the tail use it.
                    float hpPercent = CalcFieldConditionValue(model, effect, EffectModelConditionParamType.SelfHPLessThanPercent, 0f);

                    if (cmd == null)
                    {
                        continue;
                    }
                    else if (hpPercent > 0f)
                    {
                        // With a positive SelfHPLessThanPercent condition the command is only
                        // registered as an HP trigger on the target. It is not applied now and not
                        // added to passiveCommands.
                        target.turn.AddPassiveSkillHPTrigger(cmd, hpPercent);
                    }
                    else
                    {
                        // Only skills with no trigger take effect right away. For triggered skills
                        // the command is only stored, and applying it is left to whatever later
                        // reads passiveCommands.
                        if (model.skillAsset.skillTrigger == SkillTrigger.None)
                        {
                            cmd.Apply(target);
                        }

                        // The command is stored on the target whether or not it was applied above.
                        target.turn.passiveCommands.Add(cmd);

                        // Commands placed on an enemy are also recorded on the owner's turn
                        // together with that target.
                        if (owner.team != target.team)
                        {
                            owner.turn.AddPassiveTargetCommand(cmd, target);
                        }
                    }
                }
            }
        }
    }
}
