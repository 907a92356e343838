/// <summary>
/// A command with no fields and no Apply override, so applying it changes no stats.
/// </summary>
public class BGuardTargetCommand : BBaseCommand
{
}
