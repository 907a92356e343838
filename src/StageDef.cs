using System.Collections.Generic;
using System.IO;

public class StageDef
{
	public List<TeamMemberDef> units = new List<TeamMemberDef>();

	// Per unit: code, level, hp, row, column, the skills (code and level), then whether a weapon
	// follows and the weapon, and whether an armour set follows and the armour.
	public void Write(BinaryWriter writer)
	{
		writer.Write(units.Count);
		foreach(TeamMemberDef unit in units)
		{
			writer.Write((int)unit.unitCode);
			writer.Write(unit.level);
			writer.Write(unit.hp);
			writer.Write(unit.row);
			writer.Write(unit.column);
			writer.Write(unit.skills.Count);
			foreach(SkillLevelDef skill in unit.skills)
			{
				writer.Write((int)skill.skillCode);
				writer.Write(skill.level);
			}
			writer.Write(unit.HasWeapon());
			if(unit.HasWeapon())
			{
				unit.weapon.Write(writer);
			}
			writer.Write(unit.HasArmorSet());
			if(unit.HasArmorSet())
			{
				unit.armorSet.Write(writer);
			}
		}
	}

	// Definitions are taken from the game data; empty slots come back as None items, as
	// Unit.CreateTeamMember makes them.
	public static StageDef Read(BinaryReader reader)
	{
		DataDefAsset def = DataAsset.Instance.def;
		StageDef stage = new StageDef();
		int count = reader.ReadInt32();
		for(int i = 0; i < count; i++)
		{
			TeamMemberDef unit = new TeamMemberDef();
			unit.unitCode = (UnitCode)reader.ReadInt32();
			unit.level = reader.ReadInt32();
			unit.hp = reader.ReadInt32();
			unit.row = reader.ReadInt32();
			unit.column = reader.ReadInt32();
			int skillCount = reader.ReadInt32();
			for(int s = 0; s < skillCount; s++)
			{
				SkillCode skillCode = (SkillCode)reader.ReadInt32();
				unit.skills.Add(new SkillLevelDef(skillCode, reader.ReadInt32(), def.GetSkill(skillCode)));
			}
			unit.weapon = new Weapon();
			unit.weapon.weaponCode = WeaponCode.None;
			if(reader.ReadBoolean())
			{
				unit.weapon.Read(reader);
				unit.weapon.InitDataDef(def.GetWeapon(unit.weapon.weaponCode));
			}
			unit.armorSet = new Armor();
			unit.armorSet.armorSetCode = ArmorSetCode.None;
			if(reader.ReadBoolean())
			{
				unit.armorSet.Read(reader);
				unit.armorSet.InitDataDef(def.GetArmorSet(unit.armorSet.armorSetCode));
			}
			stage.units.Add(unit);
		}
		return stage;
	}
}
