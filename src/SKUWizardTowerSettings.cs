/*
 * Wizard tower timing from the SKU settings' wizardTowerSettings section.
 */
using System;

[Serializable]
public class SKUWizardTowerSettings
{
	public float refreshWizTowerTime;
}
