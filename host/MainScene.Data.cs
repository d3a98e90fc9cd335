// The start: the game's data in the Main scene (heroes, bosses, skins, locations, research, spells, perks, items, achievements, cheats, codes, conversations, biomes), as the inspector would hold it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class MainScene
{
	/// <summary>
	/// Creates the data objects and joins them to the managers. Runs after the managers, the UI
	/// and the prefab bases exist and before anything is activated. Plain values; art is blank.
	/// </summary>
	static void BuildData()
	{
		gameManager.killCountTarget = new int[] { 50, 100, 200, 400 };

		BuildConversationsAndHeroes();
		BuildBosses();
		BuildSkins();
		BuildLocations();
		BuildResearch();
		BuildSpells();
		BuildPerks();
		BuildItems();
		BuildAchievements();
		BuildCheats();
		BuildCodes();
		BuildBiomes();

		// The boss-kill panel has one portrait a boss, so it is laid out once the bosses exist.
		BuildBossKillSlots();
	}

	// ------------------------------------------------------------------ heroes and conversations

	static void BuildConversationsAndHeroes()
	{
		// Main conversations need their speakers on the field (the second one the first before it);
		// unlock conversations play after an unlock. ConversationID holds six ids, so the second
		// main conversation of a side shares the side's unlock id.
		Conversation goodIntro = Conv("GoodIntro", ConversationID.GoodIntro, new[] { EntityID.HumanFighter, EntityID.HumanCleric }, "Onward, friends!", "The road is long.");
		Conversation goodTalk = Conv("GoodMarch", ConversationID.GoodUnlock, new[] { EntityID.HumanArcher, EntityID.HumanFighter }, "I see goblins ahead.", "Then we fight!");
		goodTalk.requiredConversations = new[] { goodIntro };
		Conversation evilIntro = Conv("EvilIntro", ConversationID.EvilIntro, new[] { EntityID.Warlock, EntityID.TrueGoblin }, "Burn the farms!", "Yes, master.");
		Conversation evilTalk = Conv("EvilMarch", ConversationID.EvilUnlock, new[] { EntityID.SkeletonBarbarian, EntityID.Warlock }, "More guards ahead.", "Crush them!");
		evilTalk.requiredConversations = new[] { evilIntro };
		conversationManager.goodConversations = new[] { goodIntro, goodTalk };
		conversationManager.evilConversations = new[] { evilIntro, evilTalk };

		// The first hero leads and taps. The 500-gem hero and the store hero come next, so once
		// bought they show on the first hero page; then the heroes bought with gold (the last one
		// is the always-listed one). damage: base damage a second; cost: gold to unlock (upgrades
		// start at half of it); gems: price of unlocking it with gems instead.
		//                   id                        name            side   damage  cost    gems  bought  race                 gender                  class
		entityManager.goodPlayers = new[]
		{
			Hero(EntityID.HumanFighter,   "Fighter",     false, 100,    10,     10,   true,  CreatureRace.Human,  CreatureGender.Male,   CreatureClass.Melee),
			Hero(EntityID.GoodNinja,      "Ninja",       false, 0,      500,    50,   false, CreatureRace.Human,  CreatureGender.Male,   CreatureClass.Melee),
			Hero(EntityID.GoodMerchant,   "Merchant",    false, 0,      500,    50,   false, CreatureRace.Human,  CreatureGender.Male,   CreatureClass.Ranged),
			Hero(EntityID.HumanCleric,    "Cleric",      false, 10,     25,     20,   true,  CreatureRace.Human,  CreatureGender.Female, CreatureClass.Magic),
			Hero(EntityID.HumanArcher,    "Archer",      false, 40,     200,    30,   true,  CreatureRace.Human,  CreatureGender.Female, CreatureClass.Ranged),
			Hero(EntityID.GoodAdventurer, "Adventurer",  false, 200,    2000,   40,   true,  CreatureRace.Human,  CreatureGender.Male,   CreatureClass.Melee),
		};
		entityManager.evilPlayers = new[]
		{
			Hero(EntityID.Warlock,           "Warlock",            true, 100,  10,   10,  true,  CreatureRace.Human,  CreatureGender.Male,   CreatureClass.Magic),
			Hero(EntityID.EvilMinotaur,      "Minotaur",           true, 0,    500,  50,  false, CreatureRace.Orc,    CreatureGender.Male,   CreatureClass.Melee),
			Hero(EntityID.EvilBanshee,       "Banshee",            true, 0,    500,  50,  false, CreatureRace.Undead, CreatureGender.Female, CreatureClass.Magic),
			Hero(EntityID.TrueGoblin,        "Goblin",             true, 10,   25,   20,  true,  CreatureRace.Goblin, CreatureGender.Male,   CreatureClass.Ranged),
			Hero(EntityID.SkeletonBarbarian, "Skeleton Barbarian", true, 40,   200,  30,  true,  CreatureRace.Undead, CreatureGender.Male,   CreatureClass.Melee),
			Hero(EntityID.EvilCyclops,       "Cyclops",            true, 200,  2000, 40,  true,  CreatureRace.Orc,    CreatureGender.Male,   CreatureClass.Melee),
		};

		// Each hero after the first greets the first one when unlocked.
		for (int i = 1; i < entityManager.goodPlayers.Length; i++)
		{
			PlayerEntity hero = entityManager.goodPlayers[i];
			hero.unlockConversation = Conv(hero.entityName + "Unlock", ConversationID.GoodUnlock, new[] { hero.entityID, EntityID.HumanFighter }, "I am " + hero.entityName + ". I will fight with you.", "Welcome!");
		}
		for (int i = 1; i < entityManager.evilPlayers.Length; i++)
		{
			PlayerEntity hero = entityManager.evilPlayers[i];
			hero.unlockConversation = Conv(hero.entityName + "Unlock", ConversationID.EvilUnlock, new[] { hero.entityID, EntityID.Warlock }, "I am " + hero.entityName + ". I serve you.", "Good.");
		}
	}

	/// <summary>
	/// One hero prefab: a PlayerEntity with its rig, animator, weapon emitter and three ranks.
	/// purchased false marks a hero bought with gems or in the store (its damage is a share of the
	/// team's); gems is the price of unlocking it with gems instead of gold.
	/// </summary>
	static PlayerEntity Hero(EntityID id, string name, bool evil, double damage, double cost, int gems, bool purchased, CreatureRace race, CreatureGender gender, CreatureClass creatureClass)
	{
		PlayerEntity hero = Creature<PlayerEntity>(prefabRoot, name);
		hero.entityID = id;
		hero.evil = evil;
		hero.race = race;
		hero.gender = gender;
		hero.role = CreatureRole.Soldier;
		hero.creatureClass = creatureClass;
		hero.weaponType = (WeaponType)(int)creatureClass;
		hero.baseDamage = damage;
		hero.baseUnlockCost = cost;
		hero.gemCost = gems;
		hero.purchased = purchased;
		hero.attackSpeed = 1f;
		hero.playerClass = creatureClass.ToString();
		hero.desc = "A " + race.ToString().ToLower() + " " + creatureClass.ToString().ToLower() + " fighter.";
		hero.unlockMessage1 = name + " joined the army!";
		hero.unlockMessage2 = name + " is ready to fight.";
		hero.weaponEmitter = Add<ParticleSystem>(hero.transform, "weaponEmitter");
		Ranks(hero);
		return hero;
	}

	/// <summary>Rank 0 is the start; ranks 1 and 2 cost gold, need a level and add a bonus.</summary>
	static void Ranks(PlayerEntity entity)
	{
		entity.ranks = new[] { BonusID.None, BonusID.BonusDPS, BonusID.BonusGold };
		entity.ranksBonusAmount = new double[] { 0, 10, 10 };
		entity.ranksGoldCost = new double[] { 0, 1000, 100000 };
		entity.ranksLevel = new[] { 0, 10, 25 };
		entity.ranksDescription = new[] { "Recruit", "+10% DPS", "+10% gold" };
	}

	/// <summary>A creature on a new object: the entity, its Animator and its sprite rig.</summary>
	static T Creature<T>(Transform parent, string name) where T : GameEntity
	{
		GameObject go = Child(parent, name);
		Skeleton skeleton = Rig(go);
		T entity = go.AddComponent<T>();
		entity.entityName = name;
		entity.skeleton = skeleton;
		entity.animator = go.AddComponent<Animator>();
		return entity;
	}

	static readonly string[] rigParts = { "head", "hurtFace", "helm", "shoulder", "body", "mainHand", "mainItem", "offHand", "offItem", "legs", "mainFoot", "offFoot", "cheekyTop", "cheekyBottom" };

	/// <summary>
	/// A Skeleton on the object, with its parts as children named after its fields, each a
	/// SpriteRenderer holding a blank sprite.
	/// </summary>
	static Skeleton Rig(GameObject go)
	{
		foreach (string part in rigParts)
		{
			Add<SpriteRenderer>(go.transform, part).sprite = Blank(go.name + " " + part);
		}
		Skeleton skeleton = go.AddComponent<Skeleton>();
		skeleton.SetSkeleton();
		return skeleton;
	}

	static Skeleton Rig(Transform parent, string name)
	{
		return Rig(Child(parent, name));
	}

	static Conversation Conv(string name, ConversationID id, EntityID[] speakers, params string[] speech)
	{
		Conversation conversation = Data<Conversation>("Conversation " + name);
		conversation.conversationID = id;
		conversation.speakers = speakers;
		conversation.speech = speech;
		conversation.requiredConversations = new Conversation[0];
		return conversation;
	}

	// ------------------------------------------------------------------ bosses, skins

	static readonly string[] goodBossNames = { "Goblin Chief", "Orc Warlord", "Mummy", "Ice Queen", "Troll King", "Dark Lord",
		"Bone Lord", "Swamp Hag", "Giant Spider", "Fire Drake", "Lich", "Demon Prince", "Shadow King" };
	static readonly string[] evilBossNames = { "Farmer Joe", "Guard Leader", "Paladin", "Grand Master", "Holy Knight", "High Priest",
		"Town Mayor", "Royal Archer", "Knight Captain", "White Wizard", "Crusader", "Archbishop", "Good King" };

	/// <summary>
	/// Boss looks and names, in the order they are met (one every 100 steps), with the line each
	/// side's bosses open the fight with.
	/// </summary>
	static void BuildBosses()
	{
		Conversation goodTalk = Conv("GoodBoss", ConversationID.GoodBoss, new[] { EntityID.HumanFighter, EntityID.OrcCommander }, "Stand aside, villain!", "You will fall here!");
		Conversation evilTalk = Conv("EvilBoss", ConversationID.EvilBoss, new[] { EntityID.Warlock, EntityID.Paladin }, "Kneel before me!", "Never, fiend!");

		entityManager.goodBosses = new PlayerEntity[goodBossNames.Length];
		entityManager.evilBosses = new PlayerEntity[evilBossNames.Length];
		for (int i = 0; i < goodBossNames.Length; i++)
		{
			entityManager.goodBosses[i] = Boss(goodBossNames[i], EntityID.OrcCommander, goodTalk);
		}
		for (int i = 0; i < evilBossNames.Length; i++)
		{
			entityManager.evilBosses[i] = Boss(evilBossNames[i], EntityID.Paladin, evilTalk);
			entityManager.evilBosses[i].evil = true;
		}
	}

	static PlayerEntity Boss(string name, EntityID id, Conversation talk)
	{
		PlayerEntity boss = Creature<PlayerEntity>(prefabRoot, name);
		boss.entityID = id;
		boss.bossConversation = talk;
		boss.desc = "A boss.";
		boss.playerClass = "Boss";
		Ranks(boss);
		return boss;
	}

	/// <summary>
	/// Enemy looks: the good army meets goblins, orcs and zombies, the evil army farmers and guards.
	/// Every enemy base (plain enemy, quest giver, boss, towers) gets the lists. (The sheep, devil
	/// and genie rigs come with the prefabs.)
	/// </summary>
	static void BuildSkins()
	{
		//                  id               race                 role                 gender               from
		EnemySkin[] good =
		{
			Skin(EnemyID.Goblin, CreatureRace.Goblin, CreatureRole.Soldier, CreatureGender.Male,   0),
			Skin(EnemyID.Orc,    CreatureRace.Orc,    CreatureRole.Soldier, CreatureGender.Male,   0),
			Skin(EnemyID.Zombie, CreatureRace.Undead, CreatureRole.Soldier, CreatureGender.Female, 0),
		};
		EnemySkin[] evil =
		{
			Skin(EnemyID.Farmer, CreatureRace.Human, CreatureRole.Farmer,  CreatureGender.Male,   0),
			Skin(EnemyID.Guard,  CreatureRace.Human, CreatureRole.Soldier, CreatureGender.Female, 0),
		};

		EnemyEntity[] bases = { entityManager.enemyBase, entityManager.questGiverBase, entityManager.bossBase, entityManager.goodTower, entityManager.evilTower };
		foreach (EnemyEntity enemy in bases)
		{
			if (enemy != null)
			{
				enemy.goodSkins = good;
				enemy.evilSkins = evil;
			}
		}
	}

	static EnemySkin Skin(EnemyID id, CreatureRace race, CreatureRole role, CreatureGender gender, double minDistance)
	{
		GameObject go = Child(prefabRoot, "Skin " + id);
		EnemySkin skin = go.AddComponent<EnemySkin>();
		skin.enemyID = id;
		skin.race = race;
		skin.role = role;
		skin.gender = gender;
		skin.skeleton = Rig(go);
		skin.skeleton.minDistance = minDistance;
		return skin;
	}

	// ------------------------------------------------------------------ locations

	/// <summary>
	/// Nine places a side. Main and home have distance 0; the others unlock with the boss at their
	/// distance (a multiple of 100); the battle's distance is the game's own (300 at first).
	/// </summary>
	static void BuildLocations()
	{
		levelManager.goodLocations = new[]
		{
			Loc(LocationID.GoodMain,     "Battlefield", 0),
			Loc(LocationID.GoodHome,     "Castle",      0),
			Loc(LocationID.GoodBarracks, "Barracks",    100),
			Loc(LocationID.GoodLab,      "Laboratory",  200),
			Loc(LocationID.GoodBattle,   "Great Battle", 0),
			Loc(LocationID.GoodShop,     "Shop",        400),
			Loc(LocationID.GoodPrison,   "Prison",      500),
			Loc(LocationID.GoodHermit,   "Hermit",      600),
			Loc(LocationID.GoodTemple,   "Temple",      600),
		};
		levelManager.evilLocations = new[]
		{
			Loc(LocationID.EvilMain,     "Wasteland",   0),
			Loc(LocationID.EvilHome,     "Dark Tower",  0),
			Loc(LocationID.EvilCurses,   "Curse Altar", 100),
			Loc(LocationID.EvilPit,      "Pits",        200),
			Loc(LocationID.EvilBattle,   "Great Battle", 0),
			Loc(LocationID.EvilShop,     "Black Market", 400),
			Loc(LocationID.EvilPrison,   "Dungeon",     500),
			Loc(LocationID.EvilHermit,   "Witch",       600),
			Loc(LocationID.EvilTemple,   "Dark Temple", 600),
		};
		// Pairs: the hermit brings the temple. The game never unlocks the main location itself (the
		// home it unlocks at prestige), so the first place a boss opens brings it, and from there
		// on the travel tab leads back to the march.
		levelManager.goodLocations[7].secondLocation = levelManager.goodLocations[8];
		levelManager.evilLocations[7].secondLocation = levelManager.evilLocations[8];
		levelManager.goodLocations[2].secondLocation = levelManager.goodLocations[0];
		levelManager.evilLocations[2].secondLocation = levelManager.evilLocations[0];
	}

	static Location Loc(LocationID id, string name, int distance)
	{
		Location location = Data<Location>("Location " + id);
		location.locationID = id;
		location.locationName = name;
		location.locationDistance = distance;
		location.sky = Blank(name + " sky");
		location.locationClip = new AudioClip(name);
		location.locationBackground = MakeBackground(name + " background");
		return location;
	}

	// ------------------------------------------------------------------ research and spells

	static readonly int[] timed = { 0, 30, 60, 120 };

	/// <summary>
	/// The research of each place. Effects are a bonus percent, the seconds between volleys of the
	/// hired army, or a percent chance for the curses. Costs: gold, gems or boss points.
	/// </summary>
	static void BuildResearch()
	{
		double[] gold = { 100, 500, 2500, 10000 };
		double[] gems = { 10, 20, 30, 40 };
		double[] points = { 5, 10, 20, 40 };
		double[] percent = { 10, 20, 30, 40 };
		double[] wait = { 10, 8, 6, 4 };
		double[] chance = { 5, 7, 10, 15 };
		BonusType goodSide = BonusType.GoodArmy, evilSide = BonusType.EvilArmy;

		//                                  id                                name                  bonus                          side         pay                   cost    effect   time
		researchManager.homeGood = new[]
		{
			Res(ResearchID.GoodHomeGold,          "Taxes",             BonusID.BonusGold,             goodSide,              CostsType.Gold,       gold,   percent, timed),
			Res(ResearchID.GoodHomeSpeed,         "Horses",            BonusID.BonusSpeed,            goodSide,              CostsType.Gems,       gems,   percent, null),
			Res(ResearchID.GoodHomeDPS,           "Training",          BonusID.BonusDPS,              goodSide,              CostsType.BossPoints, points, percent, timed),
		};
		researchManager.homeEvil = new[]
		{
			Res(ResearchID.EvilHomeGold,          "Plunder",           BonusID.BonusGold,             evilSide,              CostsType.Gold,       gold,   percent, timed),
			Res(ResearchID.EvilHomeSpeed,         "Wolves",            BonusID.BonusSpeed,            evilSide,              CostsType.Gems,       gems,   percent, null),
			Res(ResearchID.EvilHomeDPS,           "Dark Rites",        BonusID.BonusDPS,              evilSide,              CostsType.BossPoints, points, percent, timed),
		};
		researchManager.armyGood = new[]
		{
			Res(ResearchID.GoodArmyArchers,       "Archers",           BonusID.None,                  goodSide,              CostsType.Gold,       gold,   wait,    timed),
			Res(ResearchID.GoodArmyPotioneers,    "Potioneers",        BonusID.None,                  goodSide,              CostsType.Gems,       gems,   wait,    timed),
			Res(ResearchID.GoodArmyCatapulteers,  "Catapults",         BonusID.None,                  goodSide,              CostsType.BossPoints, points, wait,    timed),
		};
		researchManager.cursesEvil = new[]
		{
			Res(ResearchID.EvilCursesSheep,       "Sheep Curse",       BonusID.None,                  evilSide,              CostsType.Gold,       gold,   chance,  null),
			Res(ResearchID.EvilCursesPoison,      "Poison Curse",      BonusID.None,                  evilSide,              CostsType.Gems,       gems,   chance,  timed),
			Res(ResearchID.EvilCursesFreeze,      "Frost Curse",       BonusID.None,                  evilSide,              CostsType.BossPoints, points, chance,  timed),
		};
		researchManager.labGood = new[]
		{
			Res(ResearchID.GoodLabFireArrows,     "Fire Arrows",       BonusID.BonusFireArrows,       goodSide,              CostsType.Gold,       gold,   percent, timed),
			Res(ResearchID.GoodLabCannonball,     "Cannon",            BonusID.BonusCannonball,       BonusType.BothArmies,  CostsType.Gems,       gems,   percent, null),
			Res(ResearchID.GoodLabCritical,       "Sharp Blades",      BonusID.BonusCriticalChance,   goodSide,              CostsType.BossPoints, points, percent, timed),
		};
		researchManager.pitsEvil = new[]
		{
			Res(ResearchID.EvilPitsMineGold,      "Gold Mine",         BonusID.BonusGoldMine,         evilSide,              CostsType.Gold,       gold,   percent, timed),
			Res(ResearchID.EvilPitsMineLength,    "Deep Shafts",       BonusID.BonusMineLength,       evilSide,              CostsType.Gems,       gems,   percent, null),
			Res(ResearchID.EvilPitsOfflineGold,   "Slave Labour",      BonusID.BonusOfflineGold,      evilSide,              CostsType.BossPoints, points, percent, timed),
		};

		// The hired units of the barracks show as figures.
		foreach (Research research in researchManager.armyGood)
		{
			research.skeleton = Rig(prefabRoot, research.researchName + " figure");
		}
	}

	/// <summary>Three spells a side: learned instantly, cast at the main location, then cooling down.</summary>
	static void BuildSpells()
	{
		double[] gold = { 100, 500, 2500 };
		double[] gems = { 10, 20, 30 };
		double[] points = { 5, 10, 20 };
		double[] seconds = { 10, 15, 20 };

		//                                     id                           name            side                 pay                   cost    seconds  cooldown
		spellManager.goodSpells = new[]
		{
			Spell(ResearchID.GoodSpellFreeze,     "Freeze",       BonusType.GoodArmy,  CostsType.Gold,       gold,   seconds, 60),
			Spell(ResearchID.GoodSpellWeaponGlow, "Weapon Glow",  BonusType.GoodArmy,  CostsType.Gems,       gems,   seconds, 90),
			Spell(ResearchID.GoodSpellFireball,   "Fireballs",    BonusType.GoodArmy,  CostsType.BossPoints, points, seconds, 120),
		};
		spellManager.evilSpells = new[]
		{
			Spell(ResearchID.EvilSpellAutoTap,    "Frenzy",       BonusType.EvilArmy,  CostsType.Gold,       gold,   seconds, 60),
			Spell(ResearchID.EvilSpellGiant,      "Giant",        BonusType.EvilArmy,  CostsType.Gems,       gems,   seconds, 90),
			Spell(ResearchID.EvilSpellFireball,   "Hellfire",     BonusType.EvilArmy,  CostsType.BossPoints, points, seconds, 120),
		};
	}

	static Research Spell(ResearchID id, string name, BonusType side, CostsType pay, double[] cost, double[] seconds, int coolDown)
	{
		Research spell = Res(id, name, BonusID.None, side, pay, cost, seconds, null);
		spell.researchDesc = name + " for a few seconds.";
		spell.coolDown = coolDown;
		return spell;
	}

	/// <summary>
	/// One research entry; a null time table makes it instant. cost[0] unlocks, cost[n] buys level
	/// n; effect holds one value a level.
	/// </summary>
	static Research Res(ResearchID id, string name, BonusID bonus, BonusType side, CostsType pay, double[] cost, double[] effect, int[] time)
	{
		Research research = Data<Research>("Research " + id);
		research.researchID = id;
		research.researchName = name;
		research.researchDesc = bonus == BonusID.None ? name + "." : "Raises " + bonus.ToString().Replace("Bonus", "").ToLower() + ".";
		research.researchIcon = Blank(name + " icon");
		research.bonusID = bonus;
		research.bonusType = side;
		research.costsGems = pay == CostsType.Gems;
		research.costBossPoints = pay == CostsType.BossPoints;
		research.cost = (double[])cost.Clone();
		research.effectValue = (double[])effect.Clone();
		research.researchInstantly = time == null;
		research.researchTime = time == null ? new int[effect.Length] : (int[])time.Clone();
		return research;
	}

	// ------------------------------------------------------------------ perks

	static void BuildPerks()
	{
		//                           id                           name            bonus                          value  description
		perkManager.perks = new[]
		{
			Perk(PerkID.BonusGold,           "Greed",        BonusID.BonusGold,             25,    "+25% gold."),
			Perk(PerkID.BonusHalf,           "Fury",         BonusID.BonusDPS,              25,    "+25% DPS."),
			Perk(PerkID.BonusChance,         "Sharp Eyes",   BonusID.BonusCriticalChance,   100,   "Twice the critical hits."),
			Perk(PerkID.BonusTimeDelay,      "Patience",     BonusID.BonusBossFightLength,  15,    "+15 s to fight a boss."),
			Perk(PerkID.BonusAdvertBuff,     "Lucky Coins",  BonusID.BonusFlyingCoins,      1,     "Flying coins come more often."),
			Perk(PerkID.BonusSkeletonCost,   "Mascot",       BonusID.BonusMascot,           1,     "A mascot marches with you."),
			Perk(PerkID.BonusFoodCost,       "Bombs Away",   BonusID.BonusFlyingBomb,       1,     "Flying bombs to tap."),
		};
		perkManager.perksGood = new[]
		{
			Perk(PerkID.BonusKnightHealth,   "Knighthood",   BonusID.BonusMelee,            25,    "+25% melee damage."),
			Perk(PerkID.BonusGoldAmount,     "Orc Slayer",   BonusID.BonusDamageToOrcs,     25,    "+25% damage to orcs."),
			Perk(PerkID.BonusHealingAmount,  "Heavy Hands",  BonusID.BossTapDamage,         25,    "+25% tap damage to bosses."),
		};
		perkManager.perksEvil = new[]
		{
			Perk(PerkID.EvilBonusZombies,    "Undeath",      BonusID.BonusUndeadDamage,     25,    "+25% undead damage."),
			Perk(PerkID.EvilBonusChance,     "Hexes",        BonusID.BonusChanceOfCurses,   25,    "+25% curse chance."),
			Perk(PerkID.EvilBonusLessPoison, "Venom",        BonusID.BonusPoisonDamage,     25,    "+25% poison damage."),
		};
		List<Perk> all = new List<Perk>(perkManager.perks);
		all.AddRange(perkManager.perksGood);
		all.AddRange(perkManager.perksEvil);
		perkManager.allPerks = all.ToArray();
	}

	static Perk Perk(PerkID id, string name, BonusID bonus, double value, string desc)
	{
		Perk perk = Data<Perk>("Perk " + id);
		perk.perkID = id;
		perk.perkName = name;
		perk.perkDesc = desc;
		perk.perkIcon = Blank(name + " icon");
		perk.bonusID = bonus;
		perk.effectValue = value;
		return perk;
	}

	// ------------------------------------------------------------------ items

	/// <summary>
	/// Gold items are sold as items of the day (equipment in one slot, potions in the other, at the
	/// day's price); victory items are claimed with wins; the trophy comes from bosses. Values are
	/// bonus percents; a consumable's counts once for each one used.
	/// </summary>
	static void BuildItems()
	{
		//                       id                  name              type                 class               rarity             pay                   cost  bonus                        value both
		itemManager.items = new[]
		{
			Item(ItemID.GoldRing,      "Gold Ring",      ItemType.Passive,    ItemClass.Equipment, ItemRarity.Common, CostsType.Gold,       0,    BonusID.BonusGold,           10,   false),
			Item(ItemID.SwiftBoots,    "Swift Boots",    ItemType.Passive,    ItemClass.Equipment, ItemRarity.Rare,   CostsType.Gold,       0,    BonusID.BonusSpeed,          10,   false),
			Item(ItemID.RubyAmulet,    "Ruby Amulet",    ItemType.Passive,    ItemClass.Equipment, ItemRarity.Epic,   CostsType.Gems,       100,  BonusID.BonusCriticalChance, 50,   false),
			Item(ItemID.BossBlade,     "Boss Blade",     ItemType.Active,     ItemClass.Equipment, ItemRarity.Rare,   CostsType.BossPoints, 50,   BonusID.BonusBossDamage,     25,   false),
			Item(ItemID.DamagePotion,  "Damage Potion",  ItemType.Consumable, ItemClass.Potion,    ItemRarity.Common, CostsType.Gold,       0,    BonusID.BonusDPS,            10,   false),
			Item(ItemID.GoldPotion,    "Gold Potion",    ItemType.Consumable, ItemClass.Potion,    ItemRarity.Common, CostsType.Gold,       0,    BonusID.BonusGold,           10,   false),
			Item(ItemID.VictoryCrown,  "Victory Crown",  ItemType.Passive,    ItemClass.Equipment, ItemRarity.Epic,   CostsType.Wins,       1,    BonusID.BonusDPS,            20,   true),
			Item(ItemID.VictoryBanner, "Victory Banner", ItemType.Passive,    ItemClass.Equipment, ItemRarity.Epic,   CostsType.Wins,       3,    BonusID.BonusTripleDamage,   1,    true),
			Item(ItemID.BossTrophy,    "Boss Trophy",    ItemType.Consumable, ItemClass.Equipment, ItemRarity.Rare,   CostsType.BossPoints, 25,   BonusID.BonusBossGold,       25,   false),
		};
	}

	static Item Item(ItemID id, string name, ItemType type, ItemClass itemClass, ItemRarity rarity, CostsType pay, double cost, BonusID bonus, double value, bool both)
	{
		Item item = Data<Item>("Item " + id);
		item.itemID = id;
		item.itemName = name;
		item.itemType = type;
		item.itemClass = itemClass;
		item.itemRarity = rarity;
		item.costType = pay;
		item.itemCost = cost;
		item.bonusID = bonus;
		item.effectValue = value;
		item.affectsBoth = both;
		item.itemDesc = "+" + value + "% " + bonus.ToString().Replace("Bonus", "").ToLower() + ".";
		item.itemIcon = Blank(name + " icon");
		return item;
	}

	// ------------------------------------------------------------------ achievements

	/// <summary>
	/// One achievement of each type, three tiers each with a gem reward and a Play Games id (one
	/// tier for the one-goal ones: max out, unlock). The army totals belong to their side, the rest
	/// count for both. The hero and the place an achievement names report to it; the others hold None.
	/// </summary>
	static void BuildAchievements()
	{
		Achievement heroLevels = Ach(AchievementID.AchievementCharacterLevels, 10, 25, 50);
		heroLevels.entityID = EntityID.HumanFighter;
		Array.Find(entityManager.goodPlayers, hero => hero.entityID == heroLevels.entityID).levelAchievement = heroLevels.achievementID;
		Achievement research = Ach(AchievementID.AchievementResearch, 1);
		research.researchID = ResearchID.GoodHomeGold;
		Achievement spell = Ach(AchievementID.AchievementSpell, 1);
		spell.researchID = ResearchID.GoodSpellFreeze;
		Achievement location = Ach(AchievementID.AchievementLocation, 1);
		location.locationID = LocationID.GoodBarracks;
		levelManager.FindLocationById(location.locationID).achievementID = location.achievementID;

		achievementManager.goodAchievements = new[] { Ach(AchievementID.AchievementGoodTotal, 25, 100, 500) };
		achievementManager.evilAchievements = new[] { Ach(AchievementID.AchievementEvilTotal, 25, 100, 500) };
		achievementManager.allAchievements = new[]
		{
			Ach(AchievementID.AchievementDistance,      100, 1000, 10000),
			Ach(AchievementID.AchievementGold,          1000, 1000000, 1000000000),
			Ach(AchievementID.AchievementEnemiesKilled, 100, 1000, 10000),
			Ach(AchievementID.AchievementBossesKilled,  1, 10, 50),
			Ach(AchievementID.AchievementBattles,       1, 5, 25),
			heroLevels, research, spell, location,
		};
	}

	static Achievement Ach(AchievementID id, params double[] goals)
	{
		Achievement achievement = Data<Achievement>(id.ToString());
		achievement.achievementID = id;
		achievement.achievementType = (AchievementType)Enum.Parse(typeof(AchievementType), id.ToString());
		achievement.goals = goals;
		achievement.rewardAmount = new int[goals.Length];
		achievement.playServicesString = new string[goals.Length];
		for (int i = 0; i < goals.Length; i++)
		{
			achievement.rewardAmount[i] = 5 * (i + 1);
			achievement.playServicesString[i] = "achievement_" + id.ToString().Replace("Achievement", "").ToLower() + "_" + (i + 1);
		}
		return achievement;
	}

	// ------------------------------------------------------------------ cheats and codes

	static void BuildCheats()
	{
		//                              id                        name            gems  description
		cheatManager.cheats = new[]
		{
			Cheat(CheatID.CheatBigHead,    "Big Heads",    10,  "Every hero gets a big head."),
			Cheat(CheatID.CheatTiny,       "Tiny Army",    10,  "Every hero is half the size."),
			Cheat(CheatID.CheatUpsideDown, "Upside Down",  20,  "Turns the world over."),
			Cheat(CheatID.CheatCrown,      "Crowns",       20,  "Every hero wears a crown."),
			Cheat(CheatID.CheatFurries,    "Animal Heads", 30,  "Every hero wears an animal head."),
			Cheat(CheatID.CheatStarwars,   "Light Sabers", 30,  "Every hero holds a light saber."),
			Cheat(CheatID.CheatCheekyMode, "Cheeky Mode",  50,  "Every hero in underwear."),
		};
		cheatManager.crown = Blank("crown");
		cheatManager.lightsabers = new[] { Blank("lightsaber red"), Blank("lightsaber blue"), Blank("lightsaber green") };
		cheatManager.furries = new[] { Blank("cat head"), Blank("dog head"), Blank("bear head") };
	}

	static Cheat Cheat(CheatID id, string name, int gems, string desc)
	{
		Cheat cheat = Data<Cheat>("Cheat " + id);
		cheat.cheatID = id;
		cheat.itemName = name;
		cheat.itemCost = gems;
		cheat.desc = desc;
		cheat.effectValue = new double[] { 1 };
		cheat.skeleton = Rig(prefabRoot, name + " figure");
		return cheat;
	}

	/// <summary>
	/// One code for each reward kind (gold is a multiple of the gold an enemy gives): 1111 gives
	/// gems, 2222 gold, 3333 boss points. A code has as many digits as the panel has dials.
	/// </summary>
	static void BuildCodes()
	{
		CodeUI codeUI = coreUI != null ? coreUI.codeUI : null;
		int digits = codeUI != null && codeUI.codeButtons != null && codeUI.codeButtons.Length > 0 ? codeUI.codeButtons.Length : 4;
		Code[] codes =
		{
			Code(CodeDigits("1", digits), CostsType.Gems,       50),
			Code(CodeDigits("2", digits), CostsType.Gold,       100),
			Code(CodeDigits("3", digits), CostsType.BossPoints, 25),
		};
		if (codeUI != null)
		{
			codeUI.codes = codes;
		}
	}

	static string CodeDigits(string digit, int count)
	{
		return string.Concat(System.Linq.Enumerable.Repeat(digit, count));
	}

	static Code Code(string digits, CostsType reward, double amount)
	{
		Code code = Data<Code>("Code " + digits);
		code.cheatCode = digits;
		code.costsType = reward;
		code.rewardAmount = amount;
		return code;
	}

	// ------------------------------------------------------------------ biomes

	/// <summary>Grassland from the start, forest from 300 steps, snow from 600; each with its tiles, a blend tile and clouds.</summary>
	static void BuildBiomes()
	{
		backgroundManager.goodBiomes = new[] { Biome("Good", BiomeType.Grassland, 0), Biome("Good", BiomeType.Forest, 300), Biome("Good", BiomeType.Snow, 600) };
		backgroundManager.evilBiomes = new[] { Biome("Evil", BiomeType.Grassland, 0), Biome("Evil", BiomeType.Forest, 300), Biome("Evil", BiomeType.Snow, 600) };
	}

	static Biome Biome(string side, BiomeType type, double distance)
	{
		string name = side + " " + type;
		Biome biome = Data<Biome>("Biome " + name);
		biome.biomeType = type;
		biome.backgroundDistance = distance;
		biome.sky = Blank(name + " sky");
		biome.backgrounds = new[] { MakeBackground(name + " background 1"), MakeBackground(name + " background 2") };
		biome.blendBackground = MakeBackground(name + " blend");
		biome.blendBackground.connector = true;
		biome.clouds = new[] { MakeCloud(name + " cloud 1"), MakeCloud(name + " cloud 2") };
		return biome;
	}
}
