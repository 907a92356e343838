using System.Collections.Generic;

public class TeamMemberDef
{
	public UnitCode unitCode;
	public int level;
	public int hp;
	public int row;
	public int column;
	public List<SkillLevelDef> skills = new List<SkillLevelDef>();
	// An empty slot holds an item whose code is None (Unit.CreateTeamMember).
	public Weapon weapon;
	public Armor armorSet;

	public bool HasWeapon()
	{
		return weapon != null && weapon.weaponCode != WeaponCode.None;
	}

	public bool HasArmorSet()
	{
		return armorSet != null && armorSet.armorSetCode != ArmorSetCode.None;
	}
}
