using System;

public class NKTimer : NKDontDestroySingleton<NKTimer>
{
	public DateTime EstimatedServerUTC
	{
		get { throw new NotImplementedException(); }
	}

	public void Init(Action<bool> callback)
	{
		throw new NotImplementedException();
	}
}
