using Renromex.Players;

/// <summary>
/// The LiNK player record of TKProfileService: Data holds the serialized game save.
/// </summary>
public class TKProfile : LiNKPlayer<string>
{
}
