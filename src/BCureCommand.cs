/// <summary>
/// A command with no fields; applying it changes no stats.
/// </summary>
public class BCureCommand : BBaseCommand
{
}
