public class BSummonCommand : BBaseCommand
{
	public TeamMemberDef def;

	public void Init(TeamMemberDef def)
	{
		this.def = def;
	}

	// The monster goes to the first empty cell of the owner's team.
	public TeamMemberDef BuildTeamMemberDef(int level, UnitCode unitCode, BUnitModel owner)
	{
		TeamMemberDef def = MonsterDef(level, unitCode);
		PlaceInCell(def, owner, false);
		return def;
	}

	// The monster rises where a dead unit of the owner's team lies; with nobody fallen it takes an
	// empty cell.
	public TeamMemberDef BuildTombstoneTeamMemberDef(int level, UnitCode unitCode, BUnitModel owner)
	{
		TeamMemberDef def = BuildTeamMemberDef(level, unitCode, owner);
		PlaceInCell(def, owner, true);
		return def;
	}

	// The data's unit at the given level with full HP (-1), no gear, and every skill at the monster
	// skill level for that level.
	public static TeamMemberDef MonsterDef(int level, UnitCode unitCode)
	{
		TeamMemberDef def = new TeamMemberDef();
		def.unitCode = unitCode;
		def.level = level;
		def.hp = -1;
		def.weapon = new Weapon();
		def.weapon.weaponCode = WeaponCode.None;
		def.armorSet = new Armor();
		def.armorSet.armorSetCode = ArmorSetCode.None;
		int skillLevel = DataAsset.Instance.def.formulas.GetMonsterSkillLevel(level);
		foreach (SkillAsset skill in DataAsset.Instance.def.GetUnit(unitCode).skills)
		{
			def.skills.Add(new SkillLevelDef(skill.skillCode, skillLevel, skill));
		}
		return def;
	}

	// Cells are two rows (0 front, 1 back) of three columns.
	public static void PlaceInCell(TeamMemberDef def, BUnitModel owner, bool deadUnitCell)
	{
		for (int row = 0; row < 2; row++)
		{
			for (int column = 0; column < 3; column++)
			{
				BUnitModel unit = owner.team.GetUnit(row, column);
				if (deadUnitCell ? unit != null && !unit.IsAlive() : unit == null)
				{
					def.row = row;
					def.column = column;
					return;
				}
			}
		}
	}
}
