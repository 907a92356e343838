using System;

[Serializable]
public class SKUEvent
{
	public string id;
	public SKUEventType type;
	public DateTime endDate;

	public bool IsActive()
	{
		throw new NotImplementedException();
	}
}
