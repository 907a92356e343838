/*
 * Keeps the player's per-event progress records and matches them by ID to the reward events that
 * SKUSettings defines. Every lookup goes through GetGameEventsOfType, which finds or creates a
 * record for each reward event and reattaches its definition, so records returned here always have
 * skuEvent set. Validate must run first so that the record list exists.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class GameEventManager
{
	public List<GameEvent> gameEvents;
	public DateTime lastEventsCheckUTC;

	/// <summary>
	/// Required before any lookup, because GetEventForSKU iterates gameEvents.
	/// </summary>
	public void Validate()
	{
		if (gameEvents == null)
		{
			gameEvents = new List<GameEvent>();
		}

	}


	public List<GameEvent> GetAllGameEvents(bool activeOnly = false)
	{
		List<GameEvent> gEvents = new List<GameEvent>();
		// Types are concatenated in this fixed order, and each lookup may add new records to
		// gameEvents.
		gEvents.AddRange(GetGameEventsOfType(SKUEventType.AttackTower, activeOnly));
		gEvents.AddRange(GetGameEventsOfType(SKUEventType.Catacombs, activeOnly));
		gEvents.AddRange(GetGameEventsOfType(SKUEventType.Prestige, activeOnly));
		gEvents.AddRange(GetGameEventsOfType(SKUEventType.HeroBattle, activeOnly));
		gEvents.AddRange(GetGameEventsOfType(SKUEventType.WizardsTower, activeOnly));

		gEvents.AddRange(GetGameEventsOfType(SKUEventType.BossPortal, activeOnly));

		gEvents.AddRange(GetGameEventsOfType(SKUEventType.BossPortalGuilds, activeOnly));
		gEvents.AddRange(GetGameEventsOfType(SKUEventType.BossPortalPlayers, activeOnly));

		return gEvents;
	}

	public GameEvent GetActiveGameEvent(SKUEventType eventType)
	{
		// Returns the first active event of the type in the order SKUSettings gives, or null if
		// there is none.
		List<GameEvent> gEvents = GetGameEventsOfType(eventType, true);

		if (gEvents != null && gEvents.Count > 0)
		{
			return gEvents[0];
		}

		return null;
	}


	public List<GameEvent> GetGameEventsOfType(SKUEventType eventType, bool activeOnly = false)
	{
		List<SKUEvent> skuEvents = SKUSettings.Instance.GetEvents(eventType, activeOnly);

		List<GameEvent> gameEvents = new List<GameEvent>();

		foreach (SKUEvent sEvent in skuEvents)
		{
			// SKU events that are not reward events are skipped.
			SKURewardEvent rewardEvent = sEvent as SKURewardEvent;
			if (rewardEvent == null)
			{
				continue;
			}

			GameEvent gEvent = GetEventForSKU(rewardEvent);
			gameEvents.Add(gEvent);
		}

		return gameEvents;
	}
	
	private GameEvent GetEventForSKU(SKURewardEvent rewardEvent)
	{
		// Matches on ID and reattaches the definition, because skuEvent is not serialized. The
		// first matching record wins.
		foreach (GameEvent gEvent in gameEvents)
		{
			if (gEvent.eventID == rewardEvent.id)
			{
				gEvent.skuEvent = rewardEvent;
				return gEvent;
			}
		}


		//no event exists for given sku event so now need to create one

		GameEvent newEvent = new GameEvent();
		newEvent.eventID = rewardEvent.id;
		newEvent.skuEvent = rewardEvent;

		// New records join gameEvents, so later lookups return this same instance.
		gameEvents.Add(newEvent);
		return newEvent;
	}



	public GameEvent GetLastActiveGameEvent(SKUEventType eventType)
	{
		// Includes inactive events and returns the last one in the order SKUSettings gives.
		List<GameEvent> gEvents = GetGameEventsOfType(eventType, false);
		if (gEvents != null && gEvents.Count > 0)
		{
			return gEvents[gEvents.Count - 1];
		}

		return null;
	}
}
