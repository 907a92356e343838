/// <summary>
/// A repeating-turns command with no fields of its own; all its values are inherited.
/// </summary>
public class BHealthRegenCommand : BRepeatTurnsCommand
{
}
