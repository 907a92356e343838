public enum ResistType
{
	armor,
}
