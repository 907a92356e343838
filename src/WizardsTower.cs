using System;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

using Newtonsoft.Json;

using UnityEngine;

using Secure;

[Serializable]
public class WizardsTower
{
	public ObscuredInt wizardTowerTickets;
	public DateTime nextFreeTicketDate = DateTime.MinValue;
	public List<TeamMemberDef> floorTeam;

	public const int maxLevel = 30;
	public static bool enableBossFight = true;
	public static int bossFightFloors = 1;
	//Variables for Last Used Game Event
	public string currentGameEventSkuId; //<- This should persist to next session.
	public List<CatacombRulesetType> wizardTowerCatacombRulesetTypes;

	[NonSerialized,
	JsonIgnore]
	private PlayerProfile profile;

	public void InitDefault()
	{
		// The first free ticket is due at the next midnight.
		nextFreeTicketDate = TimeUtils.GetNextMidnightDateTime();
	}

	public void Validate(PlayerProfile profile)
	{
		// Must run before any ticket change or Update, which all use profile.
		this.profile = profile;

		if (floorTeam == null)
		{
			floorTeam = new List<TeamMemberDef>();
		}

		if (wizardTowerCatacombRulesetTypes == null)
		{
			wizardTowerCatacombRulesetTypes = new List<CatacombRulesetType>();
		}
	}


	public void AddWizardTowerTickets(int amount)
	{
		if (amount <= 0)
		{
			Debug.LogWarning("Warning Profile: AddWizardTowerTickets() amount is 0 or less, why are you calling this function?");
			return;
		}

		wizardTowerTickets = wizardTowerTickets + amount;
		profile.CollectableChanged();

		// Listeners get the new total and the signed change.
		if (WizardTowerTicketsChangedEvent != null)
		{
			WizardTowerTicketsChangedEvent((int)wizardTowerTickets, amount);
		}
	}

	public void SubtractWizardTowerTickets(int amount)
	{
		if (amount <= 0)
		{
			Debug.LogWarning("Warning Profile: SubtractWizardTowerTickets() amount is 0 or less, why are you calling this function?");
			return;
		}

		int before = wizardTowerTickets;
		wizardTowerTickets = wizardTowerTickets - amount;

		// The clamp happens before listeners fire, so they see the total kept and the change made.
		if (wizardTowerTickets < 0)
		{
			wizardTowerTickets = 0;
			Debug.LogWarning("Warning Profile: SubtractWizardTowerTickets() wizardTowerTickets has gone below 0! Have you forgotten to check how much wizardTowerTickets you have before trying to take it away?");
		}
		profile.CollectableChanged();

		if (WizardTowerTicketsChangedEvent != null)

		{
			WizardTowerTicketsChangedEvent((int)wizardTowerTickets, wizardTowerTickets - before);
		}
	}


	public TimeSpan FreeTicketTimeRemainning()
	{
		return TimeUtils.GetTimeRemainning(nextFreeTicketDate);
	}


	public void Update()
	{
		// At most one ticket is granted per call, however many refresh periods have passed. The
		// next date is counted from now, not from the missed due time.
		if (nextFreeTicketDate <= TimeUtils.ServerTimeUTC) // its free ticket time!
		{
			AddWizardTowerTickets(1);

			//Update Reset time
			nextFreeTicketDate = TimeUtils.ServerTimeUTC + TimeSpan.FromHours(SKUSettings.Instance.wizardTowerSettings.refreshWizTowerTime);

			//save
			profile.Save(false);
		}
	}

	/// <summary>
	/// Reduce effect of next free ticket timing by specified time in mins.
	/// </summary>
	public void DeductFromNextTicketTime(float timeMins)
	{
		// A positive timeMins moves the next free ticket earlier. For example, 30 brings it
		// forward by half an hour.
		nextFreeTicketDate = nextFreeTicketDate.AddMinutes(-timeMins);
	}

	/// <summary>
	/// Checks to see if the game event has been changed at all since the last time the tower was used.
	/// </summary>
	public void CheckGameEvent(GameEvent gameEvent)
	{
		// A different event ID clears the saved floor team. A null event changes nothing.
		if (gameEvent != null && currentGameEventSkuId != gameEvent.skuEvent.id)
		{
			currentGameEventSkuId = gameEvent.skuEvent.id;
			ResetMonsters();
			profile.Save(false);
		}
	}

	public void ResetMonsters()
	{
		floorTeam = new List<TeamMemberDef>();
	}


	/// <param name="newWizardTowerTicketsAmount">New wizard tower tickets amount.</param>
	/// <param name="change">Change amount for ticket change.</param>
	public delegate void WizardTowerTicketsChangedEventHandler(int newWizardTowerTicketsAmount, int change);
	public event WizardTowerTicketsChangedEventHandler WizardTowerTicketsChangedEvent;

}
