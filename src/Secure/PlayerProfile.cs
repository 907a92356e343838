using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using SmartLocalization;
using UnityEngine;

namespace Secure
{
	/// <summary>
	/// The game save. Instance is read from the profile service's player data (or made new), and
	/// InitDataDef links every part to the data and the profile again after a load.
	/// </summary>
	[Serializable]
	public class PlayerProfile
	{
		public delegate void FeatureUnlockedEventHandler(FeatureUnlockType type);

		public delegate void CollectableChangedEventHandler();

		static PlayerProfile instance;

		[NonSerialized, JsonIgnore]
		public DataAsset data;

		public ObscuredInt lordLevel = 1;
		public ObscuredInt rewardClaimedForLordLevel = 1;
		public bool rated;
		public string currentLanguage;
		public float musicVolume = 1f;
		public float soundVolume = 1f;
		public PlayerOptions options = new PlayerOptions();
		public Dictionary<CurrencyType, ObscuredInt> currencies = new Dictionary<CurrencyType, ObscuredInt>();
		public ObscuredInt skillPoints;
		public Dictionary<UnitCode, ObscuredInt> soulStones = new Dictionary<UnitCode, ObscuredInt>();
		public List<FeatureUnlock> featureUnlocks = new List<FeatureUnlock>();
		public GuildData guildData;
		public GameEventManager gameEventManager;
		public HeroicMissions heroicMissions;
		public HeroBattleData heroBattleData;
		public BossPortal bossPortal;
		public DailyChests dailyChests;
		public WizardsTower wizardsTower;
		public DailyRewards dailyRewards;
		public PlayerQuests quests;
		public Kitchen kitchen;
		public List<Hero> heroes = new List<Hero>();
		public List<Weapon> weapons = new List<Weapon>();
		public List<Armor> armors = new List<Armor>();
		public List<SkillScroll> skillScrolls = new List<SkillScroll>();
		public List<CampaignData> validCampaignData = new List<CampaignData>();

		public event FeatureUnlockedEventHandler FeatureUnlockedEvent;

		public event CollectableChangedEventHandler CollectableChangedEvent;

		/// <summary>
		/// The profile in the signed-in player's data, or a new one when the player has none. It is
		/// held from before its parts are linked, since they reach it through Instance.
		/// </summary>
		public static PlayerProfile Instance
		{
			get
			{
				if (instance == null)
				{
					TKProfile player = NKDontDestroySingleton<TKProfileService>.getSingleton().Player;
					if (player != null && !string.IsNullOrEmpty(player.Data))
					{
						instance = NKDontDestroySingleton<TKProfileService>.getSingleton().Load<PlayerProfile>(player.Data);
						instance.InitDataDef(DataAsset.Instance);
					}
					else
					{
						instance = new PlayerProfile();
						instance.InitDefault(DataAsset.Instance);
						instance.InitDataDef(DataAsset.Instance);
						instance.Save();
					}
				}
				return instance;
			}
		}

		public static bool Instantiated
		{
			get
			{
				return instance != null;
			}
		}

		public static void Release()
		{
			instance = null;
		}

		/// <summary>
		/// A new player: the starting heroes, level 1, and new owned records.
		/// </summary>
		void InitDefault(DataAsset data)
		{
			currentLanguage = LanguageManager.Instance.GetLanguageCode();
			foreach (UnitCode unitCode in data.def.startingHeroes)
			{
				Hero hero = new Hero();
				hero.InitNew(UnitType.None, unitCode, data.def.GetUnit(unitCode));
				heroes.Add(hero);
			}

			guildData = new GuildData();
			gameEventManager = new GameEventManager();
			heroicMissions = new HeroicMissions();
			heroicMissions.InitDefault(data);
			heroBattleData = new HeroBattleData();
			heroBattleData.Init();
			bossPortal = new BossPortal();
			bossPortal.InitDefault();
			dailyChests = new DailyChests();
			dailyChests.InitDefault(data, this);
			wizardsTower = new WizardsTower();
			wizardsTower.InitDefault();
			dailyRewards = new DailyRewards();
			quests = new PlayerQuests();
			kitchen = new Kitchen();

			// Features of the first level are open from the start, with nothing to announce.
			foreach (FeatureUnlockType type in data.def.lordLevels[0].featureUnlocks)
			{
				FeatureUnlock featureUnlock = GetFeatureUnlock(type);
				featureUnlock.unlocked = true;
				featureUnlock.seen = true;
			}
		}

		/// <summary>
		/// Links what is not saved: definitions, the equipped items (by equippedOn), the campaigns
		/// of the data, and the owned records.
		/// </summary>
		void InitDataDef(DataAsset data)
		{
			this.data = data;
			foreach (Hero hero in heroes)
			{
				hero.InitDataDef(data.def.GetUnit(hero.unitCode), data);
			}
			foreach (Weapon weapon in weapons)
			{
				weapon.InitDataDef(data.def.GetWeapon(weapon.weaponCode));
				Hero hero = GetHero(weapon.equippedOn);
				if (hero != null)
				{
					hero.EquipWeapon(weapon);
				}
			}
			foreach (Armor armor in armors)
			{
				armor.InitDataDef(data.def.GetArmorSet(armor.armorSetCode));
				Hero hero = GetHero(armor.equippedOn);
				if (hero != null)
				{
					hero.EquipArmor(armor);
				}
			}
			foreach (SkillScroll skillScroll in skillScrolls)
			{
				skillScroll.InitDataDef(data);
			}
			ValidateDynamicCampaigns();

			guildData.Validate(this);
			gameEventManager.Validate();
			heroicMissions.InitDataDef(data, this);
			heroBattleData.Validate(this, data);
			bossPortal.Validate(this);
			dailyChests.Validate(data, this);
			wizardsTower.Validate(this);
			dailyRewards.Validate(this);
		}

		/// <summary>
		/// Runs once a frame from GameController: the timers of the owned records.
		/// </summary>
		public void Update()
		{
			heroicMissions.Update();
			heroBattleData.Update();
			bossPortal.Update();
			dailyChests.Update();
			wizardsTower.Update();
		}

		public void Save(bool important = false)
		{
			NKDontDestroySingleton<TKProfileService>.getSingleton().Save(this, important);
		}

		/// <summary>
		/// Something with a "new" badge changed; badge displays listen for this.
		/// </summary>
		public void CollectableChanged()
		{
			if (CollectableChangedEvent != null)
			{
				CollectableChangedEvent();
			}
		}

		public bool IsCampaignDifficultyComplete(int campaignId, Difficulty difficulty)
		{
			CampaignData campaign = GetCampaign(campaignId);
			return campaign != null && campaign.IsCompleteOnDifficulty(difficulty);
		}

		public CampaignData GetCampaign(int campaignId)
		{
			return validCampaignData.Find(campaign => campaign.campaignID == campaignId);
		}

		/// <summary>
		/// Keeps one CampaignData per campaign of the data, in the data's order, keeping saved
		/// progress. An event campaign is bound to the first active SKU event of its eventType; a
		/// new event (another id) starts it afresh, and with none active it has no event.
		/// </summary>
		public void ValidateDynamicCampaigns()
		{
			List<CampaignData> campaigns = new List<CampaignData>();
			foreach (CampaignAsset campaignDef in data.def.campaigns)
			{
				CampaignData campaign = GetCampaign(campaignDef.id);
				if (campaign == null)
				{
					campaign = new CampaignData();
				}
				campaign.InitDataDef(campaignDef);

				if (campaignDef.isEvent)
				{
					List<SKUEvent> events = SKUSettings.Instance.GetEvents(campaignDef.eventType, true);
					campaign.skuEvent = events.Count > 0 ? events[0] : null;
					if (campaign.skuEvent != null && campaign.eventID != campaign.skuEvent.id)
					{
						campaign.WipeCampaign();
						campaign.eventID = campaign.skuEvent.id;
					}
				}
				campaigns.Add(campaign);
			}
			validCampaignData = campaigns;
		}

		public Hero GetHero(UnitCode unitCode)
		{
			return heroes.Find(hero => hero.unitCode == unitCode);
		}

		public ActivityStatusType GetActivityStatus(Hero hero)
		{
			if (heroicMissions.IsHeroOnMission(hero.unitCode))
			{
				return ActivityStatusType.HeroicMission;
			}
			if (hero.defendingTower)
			{
				return ActivityStatusType.TowerDefense;
			}
			return ActivityStatusType.None;
		}

		/// <summary>
		/// A feature gets its entry when first asked for, locked until a lord level reward opens it.
		/// </summary>
		public FeatureUnlock GetFeatureUnlock(FeatureUnlockType type)
		{
			FeatureUnlock featureUnlock = featureUnlocks.Find(unlock => unlock.type == type);
			if (featureUnlock == null)
			{
				featureUnlock = new FeatureUnlock();
				featureUnlock.type = type;
				featureUnlocks.Add(featureUnlock);
			}
			return featureUnlock;
		}

		public FeatureUnlock GetUnseenFeatureUnlock()
		{
			return featureUnlocks.Find(unlock => unlock.unlocked && !unlock.seen);
		}

		int GetCurrency(CurrencyType currencyType)
		{
			ObscuredInt amount;
			return currencies.TryGetValue(currencyType, out amount) ? (int)amount : 0;
		}

		public bool CanAfford(float cost, CurrencyType currencyType)
		{
			return GetCurrency(currencyType) >= cost;
		}

		public void AddCurrency(int amount, CurrencyType currencyType)
		{
			currencies[currencyType] = GetCurrency(currencyType) + amount;
		}

		/// <summary>
		/// A part of a unit is paid as a whole one.
		/// </summary>
		public void SubtractCurrency(float cost, CurrencyType currencyType)
		{
			currencies[currencyType] = GetCurrency(currencyType) - Mathf.CeilToInt(cost);
		}

		public void AddSoulStones(UnitCode unitCode, int amount)
		{
			ObscuredInt held;
			soulStones.TryGetValue(unitCode, out held);
			soulStones[unitCode] = (int)held + amount;
		}

		/// <summary>
		/// True while a lord level above the last claimed one has a reward in the data.
		/// </summary>
		public bool HasLordRewards()
		{
			return (int)rewardClaimedForLordLevel < (int)lordLevel && (int)rewardClaimedForLordLevel < data.def.lordLevels.Count;
		}

		public LordLevelDef GetNextLordReward()
		{
			return data.def.lordLevels[rewardClaimedForLordLevel];
		}

		/// <summary>
		/// Gives the next level's food (up to that level's food storage), training points and
		/// skill points, and opens its features.
		/// </summary>
		public void ClaimNextLordReward()
		{
			LordLevelDef reward = GetNextLordReward();
			rewardClaimedForLordLevel++;

			int food = GetCurrency(CurrencyType.Food);
			currencies[CurrencyType.Food] = Math.Max(food, Math.Min(food + reward.rewardFood, kitchen.GetFoodStorageSize(rewardClaimedForLordLevel)));
			AddCurrency(reward.rewardTP, CurrencyType.TrainingPoints);
			skillPoints = (int)skillPoints + reward.rewardSP;

			foreach (FeatureUnlockType type in reward.featureUnlocks)
			{
				GetFeatureUnlock(type).unlocked = true;
				if (FeatureUnlockedEvent != null)
				{
					FeatureUnlockedEvent(type);
				}
			}
		}
	}
}
