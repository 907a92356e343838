public class AdventureDef
{
	public int advId;
}
