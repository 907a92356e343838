using System;

[Serializable]
public class SKUEvent
{
	public string id;
	public SKUEventType type;
	public DateTime startDate;
	public DateTime endDate;

	/// <summary>
	/// Active on the server clock from startDate up to, but not at, endDate.
	/// </summary>
	public bool IsActive()
	{
		DateTime now = TimeUtils.ServerTimeUTC;
		return now >= startDate && now < endDate;
	}
}
