public enum SelectionFilter
{
	Melee,
}
