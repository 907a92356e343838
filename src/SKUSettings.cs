using System;
using System.Collections.Generic;

/// <summary>
/// The sections of the SKU settings document that the game reads: SKUSettingsManager sets Instance from the same
/// document, each field from the top-level section of its name.
/// </summary>
[Serializable]
public class SKUSettings
{
	public SKUBossPortalConfig bossPortalConfig;
	public SKUPvpConfig pvpConfig;
	public SKUWizardTowerSettings wizardTowerSettings;
	public List<SKURewardEvent> rewardEvents = new List<SKURewardEvent>();
	public List<SKUDailyRewardEvent> dailyRewardEvents = new List<SKUDailyRewardEvent>();

	public static SKUSettings Instance { get; internal set; }

	/// <summary>
	/// Events of the type in document order, reward events before daily-reward events.
	/// </summary>
	public List<SKUEvent> GetEvents(SKUEventType type, bool activeOnly)
	{
		List<SKUEvent> events = new List<SKUEvent>();
		events.AddRange(rewardEvents);
		events.AddRange(dailyRewardEvents);
		return events.FindAll(e => e.type == type && (!activeOnly || e.IsActive()));
	}
}
