/// <summary>
/// Has no fields of its own and inherits the empty Apply, so applying it changes no stats.
/// </summary>
public class BGuardWhenNextAllyAttackedCommand : BBaseCommand
{
}
