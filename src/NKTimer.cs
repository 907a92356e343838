using System;
using UnityEngine;

/// <summary>
/// Server time as last read from the online service, run on by the engine's real time since then, so changing the
/// device clock does not move it. Until Init reaches the service it runs from the device clock.
/// </summary>
public class NKTimer : NKDontDestroySingleton<NKTimer>
{
	private DateTime syncedUTC;
	private float syncedAt;

	public DateTime EstimatedServerUTC
	{
		get { return syncedUTC.AddSeconds(Time.realtimeSinceStartup - syncedAt); }
	}

	protected override void OnInit()
	{
		syncedUTC = DateTime.UtcNow;
		syncedAt = Time.realtimeSinceStartup;
	}

	public void Init(Action<bool> callback)
	{
		try
		{
			syncedUTC = OnlineService.Server.GetTime();
		}
		catch (Exception)
		{
			callback(false);
			return;
		}
		syncedAt = Time.realtimeSinceStartup;
		callback(true);
	}
}
