/// <summary>
/// Basic actions a BBasicCommand can carry; Dodge is the only one.
/// </summary>
public enum BBasicActionType
{
	Dodge
}

public class BBasicCommand : BBaseCommand
{
	public BBasicActionType op;
}
