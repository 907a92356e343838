/*
 * A slot listed by GetPlayerSlotsInfo; LiNKID is null without an account.
 */
namespace Renromex.Players
{
	public class PlayerSlotInfo
	{
		public bool IsCurrent { get; set; }
		public string LiNKID { get; set; }
	}
}
