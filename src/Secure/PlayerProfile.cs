using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

namespace Secure
{
	[Serializable]
	public class PlayerProfile
	{
		public delegate void FeatureUnlockedEventHandler(FeatureUnlockType type);

		static PlayerProfile instance;

		[NonSerialized, JsonIgnore]
		public DataAsset data;

		public ObscuredInt lordLevel;
		public ObscuredInt rewardClaimedForLordLevel;
		public bool rated;
		public string currentLanguage;
		public float musicVolume;
		public float soundVolume;
		public PlayerOptions options = new PlayerOptions();
		public GuildData guildData;
		public GameEventManager gameEventManager;
		public HeroicMissions heroicMissions;
		public HeroBattleData heroBattleData;
		public BossPortal bossPortal;
		public DailyChests dailyChests;
		public PlayerQuests quests;
		public Kitchen kitchen;
		public List<Hero> heroes = new List<Hero>();
		public List<CampaignData> validCampaignData = new List<CampaignData>();

		public event FeatureUnlockedEventHandler FeatureUnlockedEvent;

		public static PlayerProfile Instance
		{
			get
			{
				throw new NotImplementedException();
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

		public void Save(bool important = false)
		{
			NKDontDestroySingleton<TKProfileService>.getSingleton().Save(this, important);
		}

		public void CollectableChanged()
		{
			throw new NotImplementedException();
		}

		public bool IsCampaignDifficultyComplete(int campaignId, Difficulty difficulty)
		{
			throw new NotImplementedException();
		}

		public CampaignData GetCampaign(int campaignId)
		{
			throw new NotImplementedException();
		}

		public void ValidateDynamicCampaigns()
		{
			throw new NotImplementedException();
		}

		public Hero GetHero(UnitCode unitCode)
		{
			return heroes.Find(hero => hero.unitCode == unitCode);
		}

		public ActivityStatusType GetActivityStatus(Hero hero)
		{
			throw new NotImplementedException();
		}

		public FeatureUnlock GetFeatureUnlock(FeatureUnlockType type)
		{
			throw new NotImplementedException();
		}

		public FeatureUnlock GetUnseenFeatureUnlock()
		{
			throw new NotImplementedException();
		}

		public bool CanAfford(float cost, CurrencyType currencyType)
		{
			throw new NotImplementedException();
		}

		public void SubtractCurrency(float cost, CurrencyType currencyType)
		{
			throw new NotImplementedException();
		}

		public bool HasLordRewards()
		{
			throw new NotImplementedException();
		}

		public LordLevelDef GetNextLordReward()
		{
			throw new NotImplementedException();
		}

		public void ClaimNextLordReward()
		{
			throw new NotImplementedException();
		}
	}
}
