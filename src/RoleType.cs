public enum RoleType
{
}
