/// <summary>
/// None means no unit; GetDescriptionSpecial then adds no hero name.
/// </summary>
public enum UnitCode
{
	None,
	Fighter,
	Mage,
	Orc,
	LesserDemon,
	DragonMinion,
	Zombie,
	Priest,
	Archer,
	Barricade,
}
