using System;
using System.Collections.Generic;

[Serializable]
public class SKUSettings
{
	public SKUBossPortalConfig bossPortalConfig;
	public SKUPvpConfig pvpConfig;
	public SKUWizardTowerSettings wizardTowerSettings;

	public static SKUSettings Instance { get; internal set; }

	public List<SKUEvent> GetEvents(SKUEventType type, bool activeOnly)
	{
		throw new NotImplementedException();
	}
}
