/*
 * Exercises the player profile and the records it owns: the default profile for a new player,
 * saving and reloading it through the profile service, hero stats from level, gear and skills, and
 * equipment naming, enchanting, selling and binary round-trips. It also covers boosters and
 * scrolls, new-badge events, campaign unlocking and wiping, and lord level rewards. StartUp runs
 * the host's start-up and reads PlayerProfile.Instance, which is loaded from the service's player
 * data. Expected numbers come from the data definitions through Def wherever the test does not fix
 * them. Each test uses its own temporary persistent folder and releases the profile before and
 * after, so every test loads a fresh profile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Secure;
using UnityEngine;
using Xunit;

public class PlayerProfileTests : IDisposable
{
	private readonly string previousPath = Application.persistentDataPath;
	private readonly string folder = Path.Combine(Path.GetTempPath(), "player-profile-tests-" + Guid.NewGuid().ToString("N"));

	public PlayerProfileTests()
	{
		EngineHost.Reset();
		// The profile is released before start-up so one left by another test is not reused.
		PlayerProfile.Release();
		Application.persistentDataPath = folder;
	}

	public void Dispose()
	{
		PlayerProfile.Release();
		EngineHost.Reset();
		Application.persistentDataPath = previousPath;
		if (Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
	}

	// Start-up as the host does it; the profile is then read from the loaded player.
	private static PlayerProfile StartUp()
	{
		Main main = TestHost.StartUp();
		Assert.True(main.initialiseSucceeded);
		return PlayerProfile.Instance;
	}

	/// <summary>
	/// The service that holds the saved player; its Player.Data is the profile's JSON save.
	/// </summary>
	private static TKProfileService Service
	{
		get { return NKDontDestroySingleton<TKProfileService>.getSingleton(); }
	}

	private static DataDefAsset Def
	{
		get { return DataAsset.Instance.def; }
	}

	/// <summary>
	/// Builds a weapon linked to its data definition but not yet added to any profile.
	/// </summary>
	private static Weapon NewWeapon(WeaponCode code)
	{
		Weapon weapon = new Weapon();
		weapon.weaponCode = code;
		weapon.InitDataDef(Def.GetWeapon(code));
		return weapon;
	}

	private static Armor NewArmor(ArmorSetCode code)
	{
		Armor armor = new Armor();
		armor.armorSetCode = code;
		armor.InitDataDef(Def.GetArmorSet(code));
		return armor;
	}

	/// <summary>
	/// Creates a hero from its unit definition and adds it to the profile's hero list, which the
	/// unlock checks read.
	/// </summary>
	private static Hero AddHero(PlayerProfile profile, UnitCode code)
	{
		Hero hero = new Hero();
		hero.InitNew(UnitType.None, code, Def.GetUnit(code));
		profile.heroes.Add(hero);
		return hero;
	}

	/// <summary>
	/// Marks every adventure in the campaign complete on one difficulty, which is what the
	/// completion and unlock checks look at.
	/// </summary>
	private static void Complete(CampaignData campaign, Difficulty difficulty)
	{
		foreach (AdventureData adventure in campaign.adventureData)
		{
			adventure.modesCompleted[(int)difficulty] = true;
		}
	}

	[Fact]
	public void NewPlayerGetsADefaultProfileThatSavesLoadsAfterAFreshStartAndIsReleased()
	{
		PlayerProfile profile = StartUp();
		// A new player starts with the definition's starting heroes, lord level 1, and one record
		// per defined campaign in definition order; only the first campaign is open.
		Assert.Equal(Def.startingHeroes, profile.heroes.Select(hero => hero.unitCode));
		Assert.Equal(1, (int)profile.lordLevel);
		Assert.Equal(Def.campaigns.Select(c => c.id), profile.validCampaignData.Select(c => (int)c.campaignID));
		Assert.True(profile.GetCampaign(1).IsAvailable());
		Assert.False(profile.GetCampaign(2).IsAvailable());
		Assert.Equal(3, profile.heroicMissions.missions.Count);
		Assert.False(profile.GetFeatureUnlock(FeatureUnlockType.HeroicMissions).unlocked);

		// The controller object runs the owned records' timers once a frame.
		new GameObject("GameController").AddComponent<GameController>();
		// A ticket date one minute in the past makes the next frame grant one free tower ticket.
		profile.wizardsTower.nextFreeTicketDate = TimeUtils.ServerTimeUTC.AddMinutes(-1);
		EngineHost.Frame(0.02f);
		Assert.Equal(1, (int)profile.wizardsTower.wizardTowerTickets);

		profile.lordLevel = 4;
		profile.AddCurrency(250, CurrencyType.Gold);
		profile.GetHero(UnitCode.Fighter).Level = 7;
		Weapon sword = NewWeapon(WeaponCode.Longsword);
		profile.weapons.Add(sword);
		profile.GetHero(UnitCode.Fighter).EquipWeapon(sword);
		profile.armors.Add(NewArmor(ArmorSetCode.KnightPlate));
		profile.GetHero(UnitCode.Fighter).EquipArmor(profile.armors[0]);
		Complete(profile.GetCampaign(1), Difficulty.Normal);
		// Save(true) writes to the service's player data, which survives the reset below and is
		// loaded by the next start-up.
		profile.Save(true);
		string saved = Service.Player.Data;

		// Resetting the host and releasing the profile make the next StartUp load from that save.
		EngineHost.Reset();
		PlayerProfile.Release();
		Assert.False(PlayerProfile.Instantiated);
		PlayerProfile loaded = StartUp();
		Assert.Equal(4, (int)loaded.lordLevel);
		// Gold reloads as exactly 250: 250 is affordable and 251 is not.
		Assert.True(loaded.CanAfford(250, CurrencyType.Gold));
		Assert.False(loaded.CanAfford(251, CurrencyType.Gold));
		Assert.Equal(1, (int)loaded.wizardsTower.wizardTowerTickets);
		Hero fighter = loaded.GetHero(UnitCode.Fighter);
		Assert.Equal(7, fighter.Level);
		Assert.Equal(WeaponCode.Longsword, fighter.equipedWeapon.weaponCode);
		// Equipped gear is restored as the same instances held in the profile's lists, not as
		// copies.
		Assert.Same(loaded.weapons[0], fighter.equipedWeapon);
		Assert.Same(loaded.armors[0], fighter.equipedArmor);
		Assert.Equal("Longsword", fighter.equipedWeapon.Name);
		Assert.True(loaded.GetCampaign(2).IsAvailable());
		Assert.NotNull(loaded.GetCampaign(1).adventureData[0].adventureDef);
		// Everything saved comes back: saving the loaded profile writes the same save.
		loaded.Save(true);
		Assert.Equal(saved, Service.Player.Data);
	}

	[Fact]
	public void HeroStatsFollowLevelGearAndPassiveSkills()
	{
		PlayerProfile profile = StartUp();
		Hero fighter = profile.GetHero(UnitCode.Fighter);
		List<int> levels = new List<int>();
		fighter.LevelChangedEvent += level => levels.Add(level);
		// Setting the same level twice raises LevelChangedEvent only once.
		fighter.Level = 5;
		fighter.Level = 5;
		Assert.Equal(new List<int> { 5 }, levels);
		// A level 5 Fighter with no gear has 28 attack, 21 defence, 168 HP and no weapon damage.
		Assert.Equal(28f, fighter.Attack());
		Assert.Equal(21f, fighter.Defence());
		Assert.Equal(168, fighter.MaxHP());
		Assert.Equal(0f, fighter.Damage());
		Assert.Equal(Def.formulas.gameConstants.baseCritChance, fighter.GetCritChance());

		List<(Weapon, Armor)> changes = new List<(Weapon, Armor)>();
		fighter.EquipmentChangedEvent += (weapon, armor) => changes.Add((weapon, armor));
		Weapon sword = NewWeapon(WeaponCode.Longsword);
		Armor plate = NewArmor(ArmorSetCode.KnightPlate);
		fighter.EquipWeapon(sword);
		fighter.EquipArmor(plate);
		// The two equips raise four change events in all.
		Assert.Equal(4, changes.Count);
		Assert.Equal(UnitCode.Fighter, plate.equippedOn);
		Assert.Equal(10f, fighter.Damage());
		// Gear crit counts in battle (BUnitModelGearStatsBuff); TotalPropertyValue gives only health.
		Assert.Equal(Def.formulas.gameConstants.baseCritChance, fighter.GetCritChance());
		// Knight Plate adds 50 HP and 10 defence, while the longsword supplies the 10 damage.
		Assert.Equal(168 + 50, fighter.MaxHP());
		Assert.Equal(21f + 10f, fighter.Defence());
		float armor = fighter.Armor();

		Skill ironWill = fighter.GetSkill(SkillCode.IronWill);
		ironWill.level = 1;
		ironWill.isOn = true;
		// Turning Iron Will on at level 1 adds 20 HP and raises armor and fire resistance above
		// the base values.
		Assert.Equal(168 + 50 + 20, fighter.MaxHP());
		Assert.True(fighter.Armor() > armor);
		Assert.True(fighter.GetResistanceTotal(ResistType.fire) > fighter.Resist.GetResistValue(DamageType.Fire));

		// Unequipping clears the weapon's owner and reports (null, plate).
		fighter.UnEquipWeapon();
		Assert.Equal(UnitCode.None, sword.equippedOn);
		Assert.Equal((null, plate), changes.Last());
		// The team member gets a copy of the armor, no weapon, and only Iron Will, the one skill
		// switched on.
		TeamMemberDef member = fighter.CreateTeamMember(1, 2);
		Assert.False(member.HasWeapon());
		Assert.True(member.HasArmorSet());
		Assert.NotSame(plate, member.armorSet);
		Assert.Equal(new[] { SkillCode.IronWill }, member.skills.Select(skill => skill.skillCode));
		// A hero sells for nothing.
		Assert.Equal(0, fighter.SellValue);

		Unit orc = new Unit();
		orc.InitNew(UnitType.Monster, UnitCode.Orc, Def.GetUnit(UnitCode.Orc));
		Assert.False(orc.skills[0].isOn);
		// Monster skills start off. Setting the level switches them all on at the formula's skill
		// level for that level.
		orc.Level = 10;
		Assert.All(orc.skills, skill => Assert.True(skill.isOn));
		Assert.All(orc.skills, skill => Assert.Equal(Def.formulas.GetMonsterSkillLevel(10), skill.level));
		// A monster sells for 100 times its gold multiplier, capped at the common-rarity maximum.
		Assert.Equal(Math.Min(Def.formulas.gameConstants.GetMaxSellPrice(Rarity.Common), (int)(100 * orc.unitAsset.goldMult)), orc.SellValue);
		// Fighter paired with Orc earns the same-type bonus, while Fighter paired with Mage earns
		// none.
		Assert.Equal(Def.formulas.gameConstants.combineSameTypeBonus, fighter.GetBonusMultiplier(orc));
		Assert.Equal(0f, fighter.GetBonusMultiplier(profile.GetHero(UnitCode.Mage)));
	}

	[Fact]
	public void EquipmentIsNamedEnchantedSoldClonedAndWrittenAsBinary()
	{
		PlayerProfile profile = StartUp();
		Weapon staff = NewWeapon(WeaponCode.EmberStaff);
		staff.level = 3;
		Assert.Equal("Ember Staff", staff.Name);
		Assert.Equal(Def.GetWeapon(WeaponCode.EmberStaff).GetDamage(3), staff.GetDamage());
		// The sell value is the recipe's value at level 3, capped at the rare maximum.
		Assert.Equal(Math.Min(Def.formulas.gameConstants.GetMaxSellPrice(Rarity.Rare), Def.GetWeapon(WeaponCode.EmberStaff).craftingRecipe.GetItemSellValue(3, Rarity.Rare)), staff.SellValue);

		Armor plate = NewArmor(ArmorSetCode.KnightPlate);
		Assert.Equal("Knight Plate", plate.Name);
		// The cost is for a level 1, rare item at enchant level 0.
		int cost = plate.GetEnchantCost();
		Assert.Equal(Def.enchanting.GetCostToEnchantItem(1, Rarity.Rare, 0), cost);
		int attack = plate.GetAttackTotal();
		// One enchant raises the enchant level to 1, adds the level-1 bonus to attack, counts
		// toward the quest, and logs an EnchantItem analytics event with the item name and cost.
		plate.Enchant();
		Assert.Equal(1, (int)plate.enchantLevel);
		Assert.Equal(attack + Def.enchanting.GetEnchantedBonusTotal(1, Rarity.Rare, 1), plate.GetAttackTotal());
		Assert.Equal(1, profile.quests.equipmentEnchanted);
		var logged = SA_Singleton<FlurryUnity>.Instance.Events.Last();
		Assert.Equal("EnchantItem", logged.name);
		Assert.Equal("Knight Plate", logged.parameters["item"]);
		Assert.Equal(cost.ToString(), logged.parameters["cost"]);

		// Clone gives a new weapon with the same level that shares the definition.
		Weapon clone = staff.Clone();
		Assert.NotSame(staff, clone);
		Assert.Equal(3, clone.Level);
		Assert.Same(staff.weaponDef, clone.weaponDef);

		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		staff.Write(writer);
		plate.Write(writer);
		stream.Position = 0;
		BinaryReader reader = new BinaryReader(stream);
		// Reads must follow the write order. The staff is read into an existing weapon, and the
		// plate through Armor.Create, which builds the armor from the stream.
		Weapon readStaff = new Weapon();
		readStaff.Read(reader);
		Armor readPlate = Armor.Create(reader);
		Assert.Equal(WeaponCode.EmberStaff, readStaff.weaponCode);
		Assert.Equal(3, readStaff.Level);
		Assert.Equal(ArmorSetCode.KnightPlate, readPlate.armorSetCode);
		Assert.Equal(plate.GetAttackTotal(), readPlate.GetAttackTotal());
		Assert.Equal(plate.SellValue, readPlate.SellValue);
	}

	[Fact]
	public void EnchantBonusCountsAtMost150()
	{
		StartUp();
		Armor plate = NewArmor(ArmorSetCode.KnightPlate);
		int baseAttack = plate.GetBaseAttack();
		// Enchanting runs until the bonus passes 150, yet only 150 is added to attack and defence;
		// a bonus of 160, for example, still gives base + 150.
		while ((int)plate.enchantAtkDefBonus <= 150)
		{
			plate.Enchant();
		}
		Assert.Equal(baseAttack + 150, plate.GetAttackTotal());
		Assert.Equal(plate.GetBaseDefence() + 150, plate.GetDefenceTotal());
	}

	[Fact]
	public void BoostersAndScrollsReadTheData()
	{
		PlayerProfile profile = StartUp();
		ItemBooster booster = ItemBooster.Create(CombineMenuType.Weapon, Rarity.Rare, 3);
		Assert.Equal("Weapon item booster", booster.Name);
		Assert.Same(Def.globalAssets.GetBoosterSprite(CombineMenuType.Weapon, Rarity.Rare), booster.Icon);
		// A level 3 booster reads entry 2 of levelXP, and a Medium scroll reads entry 1 of
		// scrollXP.
		Assert.Equal(Def.formulas.combineData.levelXP[2], booster.Experience);
		Assert.Equal(Def.formulas.gameConstants.combineBoosterBonus, booster.GetBonusMultiplier(NewWeapon(WeaponCode.Longsword)));

		SkillScroll scroll = new SkillScroll();
		scroll.Init(SkillCode.Fireball, SkillScrollType.Medium, profile.data);
		// The scroll's unit comes from its skill: Fireball belongs to Mage.
		Assert.Equal(UnitCode.Mage, scroll.unitCode);
		Assert.Equal("Fireball", scroll.GetName());
		Assert.Equal(Def.formulas.skillScroll.scrollXP[1], scroll.GetXPValue());
		Assert.False(scroll.isNew);

		// A scroll whose skill no unit has any more loads with no skill.
		SkillScroll removed = new SkillScroll();
		removed.Init(SkillCode.None, SkillScrollType.Medium, profile.data);
		Assert.Null(removed.skillDef);
	}

	[Fact]
	public void NewBadgeChangesReachTheProfile()
	{
		PlayerProfile profile = StartUp();
		int changes = 0;
		profile.CollectableChangedEvent += () => changes++;
		Hero mage = profile.GetHero(UnitCode.Mage);
		Assert.True(mage.isNew);
		// A second SetSeen changes nothing, so only one event is raised.
		mage.SetSeen();
		mage.SetSeen();
		Assert.Equal(1, changes);
		// SetNew raises the second event. The first CheckNotify clears the badge with the third
		// event, and the repeat raises none.
		mage.SetNew(profile);
		Assert.True(mage.isNew);
		mage.CheckNotify();
		mage.CheckNotify();
		Assert.False(mage.isNew);
		Assert.Equal(3, changes);
	}

	[Fact]
	public void CampaignProgressUnlocksCampaignsAndIsWiped()
	{
		PlayerProfile profile = StartUp();
		CampaignData second = profile.GetCampaign(2);
		// Campaign 2 stays locked until Greenvale is complete, and its locked reason says so.
		Assert.False(second.IsCampaignUnlocked());
		Assert.Equal("Complete Greenvale to unlock", second.GetLockedReason());

		CampaignData first = profile.GetCampaign(1);
		Assert.False(first.IsCompleteOnDifficulty(Difficulty.Normal));
		// The completion chest is offered per difficulty: clearing Normal removes Normal's chest
		// but leaves Hard's.
		Assert.True(first.IsChestAvailable(Difficulty.Normal));
		Complete(first, Difficulty.Normal);
		Assert.True(profile.IsCampaignDifficultyComplete(1, Difficulty.Normal));
		Assert.False(first.IsChestAvailable(Difficulty.Normal));
		Assert.True(first.IsChestAvailable(Difficulty.Hard));
		Assert.True(second.IsAvailable());
		Assert.True(second.IsCampaignUnlocked());

		// The event campaign runs with the active event of its type.
		CampaignData harvest = profile.validCampaignData.Single(c => c.IsEvent);
		Assert.True(harvest.IsAvailable());
		Assert.Equal(harvest.skuEvent.id, harvest.eventID);
		Complete(harvest, Difficulty.Normal);
		// A stored event id that differs from the active event's id makes ValidateDynamicCampaigns
		// discard the progress.
		harvest.eventID = "an earlier event";
		profile.ValidateDynamicCampaigns();
		Assert.False(profile.IsCampaignDifficultyComplete((int)harvest.campaignID, Difficulty.Normal));

		CampaignData crypt = profile.validCampaignData.Single(c => c.campaignDef.isDynamic);
		Assert.False(crypt.IsCampaignUnlocked());
		Assert.Equal("Unlocks at Keeper Level 5", crypt.GetLockedReason());
		// With the level met, the locked reason lists the missing heroes, priest then archer, and
		// adding both unlocks the campaign.
		profile.lordLevel = 5;
		Assert.StartsWith(Localization.Instance.GetText("PartyDlg.HeroesRequired"), crypt.GetLockedReason());
		Assert.EndsWith(Def.GetUnit(UnitCode.Priest).UnitName + ", " + Def.GetUnit(UnitCode.Archer).UnitName, crypt.GetLockedReason());
		AddHero(profile, UnitCode.Priest);
		AddHero(profile, UnitCode.Archer);
		Assert.True(crypt.IsCampaignUnlocked());

		first.lastSelectedAdvID = 102;
		// WipeCampaign resets the selected adventure to -1 and clears the completion flags but
		// keeps both adventures, so campaign 2 is locked again.
		first.WipeCampaign();
		Assert.Equal(-1, (int)first.lastSelectedAdvID);
		Assert.Equal(2, first.adventureData.Count);
		Assert.False(profile.IsCampaignDifficultyComplete(1, Difficulty.Normal));
		Assert.False(second.IsAvailable());
	}

	[Fact]
	public void LockedReasonNamesAMissingHeroBeforeABusyOneAndAMissionBeforeATower()
	{
		PlayerProfile profile = StartUp();
		Complete(profile.GetCampaign(1), Difficulty.Normal);
		profile.lordLevel = 5;
		CampaignData crypt = profile.validCampaignData.Single(c => c.campaignDef.isDynamic);
		Hero archer = AddHero(profile, UnitCode.Archer);
		// A tower defender is busy, but while the priest is still missing, the missing-hero reason
		// wins.
		archer.defendingTower = true;
		Assert.Equal(ActivityStatusType.TowerDefense, profile.GetActivityStatus(archer));
		Assert.StartsWith(Localization.Instance.GetText("PartyDlg.HeroesRequired"), crypt.GetLockedReason());

		// Once all heroes are present, the busy archer is named in the tower reason.
		Hero priest = AddHero(profile, UnitCode.Priest);
		Assert.Equal(Localization.Instance.GetFormatedText("PartyDlg.HeroesDefendingTower", "HeroNames", archer.Name), crypt.GetLockedReason());

		HeroicMission mission = profile.heroicMissions.missions[0];
		// Sending the priest on a heroic mission makes the mission reason win over the tower
		// reason.
		mission.heroAssigned = UnitCode.Priest;
		mission.status = HeroicMissionStatus.InProgress;
		Assert.Equal(ActivityStatusType.HeroicMission, profile.GetActivityStatus(priest));
		Assert.False(crypt.IsCampaignUnlocked());
		Assert.Equal(Localization.Instance.GetFormatedText("PartyDlg.HeroesOnHeroicMission", "HeroNames", priest.Name), crypt.GetLockedReason());
	}

	[Fact]
	public void SavedAdventuresAreReconciledWithTheDataOnLoad()
	{
		PlayerProfile profile = StartUp();
		Complete(profile.GetCampaign(1), Difficulty.Hard);
		profile.Save(true);

		// The save keeps adventure 101 with its progress, loses 102 and holds one the data no
		// longer has.
		JObject save = JObject.Parse(Service.Player.Data);
		// The JSON is edited to drop the second adventure and add id 999 with all modes complete.
		JArray adventures = (JArray)save["validCampaignData"][0]["adventureData"];
		adventures.RemoveAt(1);
		adventures.Add(new JObject { ["adventureID"] = 999, ["modesCompleted"] = new JArray(true, true, true) });
		Service.Player.Data = save.ToString();
		// After the release, the next Instance access reads the edited save.
		PlayerProfile.Release();

		CampaignData first = PlayerProfile.Instance.GetCampaign(1);
		// Adventures follow the data: 101 keeps its Hard progress, 102 returns fresh with its
		// definition, and 999 is dropped.
		Assert.Equal(new[] { 101, 102 }, first.adventureData.Select(adventure => adventure.adventureID));
		Assert.True(first.adventureData[0].IsModeCompleted(Difficulty.Hard));
		Assert.False(first.adventureData[1].IsModeCompleted(Difficulty.Hard));
		Assert.Same(Def.GetAdventure(102), first.adventureData[1].adventureDef);
	}

	[Fact]
	public void LordLevelRewardsAreClaimedOneLevelAtATime()
	{
		PlayerProfile profile = StartUp();
		Assert.False(profile.HasLordRewards());
		List<FeatureUnlockType> unlocked = new List<FeatureUnlockType>();
		profile.FeatureUnlockedEvent += type => unlocked.Add(type);
		// Level 3 with 700 food leaves rewards for levels 2 and 3.
		profile.lordLevel = 3;
		profile.AddCurrency(700, CurrencyType.Food);

		Assert.True(profile.HasLordRewards());
		// The next reward is entry 1 of lordLevels, the row whose claim moves the claimed level to
		// 2.
		Assert.Same(Def.lordLevels[1], profile.GetNextLordReward());
		profile.ClaimNextLordReward();
		Assert.Equal(2, (int)profile.rewardClaimedForLordLevel);
		// Food is capped at the level 2 storage size: that amount is affordable, but one more is
		// not.
		Assert.True(profile.CanAfford(profile.kitchen.GetFoodStorageSize(2), CurrencyType.Food));
		Assert.False(profile.CanAfford(profile.kitchen.GetFoodStorageSize(2) + 1, CurrencyType.Food));
		Assert.True(profile.CanAfford(Def.lordLevels[1].rewardTP, CurrencyType.TrainingPoints));
		Assert.Null(profile.GetUnseenFeatureUnlock());

		// Claiming the level 3 reward unlocks Heroic Missions, raises FeatureUnlockedEvent, and
		// leaves the unlock as the unseen one.
		profile.ClaimNextLordReward();
		Assert.False(profile.HasLordRewards());
		Assert.Equal(new[] { FeatureUnlockType.HeroicMissions }, unlocked);
		Assert.Same(profile.GetFeatureUnlock(FeatureUnlockType.HeroicMissions), profile.GetUnseenFeatureUnlock());
		Assert.True(profile.GetFeatureUnlock(FeatureUnlockType.HeroicMissions).unlocked);

		// Training points hold fractions. If both rewards sum to T, taking 2.5 leaves T - 2.5, so
		// T - 3 is affordable and T - 2 is not.
		profile.SubtractCurrency(2.5f, CurrencyType.TrainingPoints);
		Assert.True(profile.CanAfford(Def.lordLevels[1].rewardTP + Def.lordLevels[2].rewardTP - 3, CurrencyType.TrainingPoints));
		Assert.False(profile.CanAfford(Def.lordLevels[1].rewardTP + Def.lordLevels[2].rewardTP - 2, CurrencyType.TrainingPoints));
	}
}
