using System;
using Renromex.LiNK;

/// <summary>
/// The LiNK player record of TKProfileService: Data holds the serialized game save.
/// </summary>
public class TKProfile
{
	public LiNKAccount LiNKAccount { get; private set; }
	public LiNKAccountController LiNKAccountController { get; private set; }
	public string Data { get; set; }

	public void Save()
	{
		throw new NotImplementedException();
	}
}
