// The start: the Main scene's UI (UIManager, its panels and the core screen's fifteen tabs) with every button joined.
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
	static void BuildUI(Transform canvas)
	{
		// Every lambda built below reads the static uiManager field when its button is clicked,
		// not when it is built, so this assignment has to stand before any click can arrive.
		uiManager = canvas.gameObject.AddComponent<UIManager>();
		// The game manager gets the same instance as the static field, so both paths reach one
		// UIManager.
		gameManager.uiManager = uiManager;

		// Rank 0 has no icon (a null entry hides it); ranks 1 to 5 have one.
		uiManager.rankSprites = new Sprite[] { null, Blank("rank1"), Blank("rank2"), Blank("rank3"), Blank("rank4"), Blank("rank5") };

		// The chat line the conversations write to.
		GameObject chat = Child(canvas, "Chat");
		// The chat root is kept as a Transform, and its Speech label goes to the conversation
		// manager, so the two managers share one object without holding each other.
		uiManager.chatUI = chat.transform;
		conversationManager.mainText = Label(chat.transform, "Speech");

		// The core screen is built before the other panels and stored in three places: the static
		// coreUI, uiManager.coreUI and uiManager.activeUI. The manager therefore starts with the
		// core screen as its active UI.
		coreUI = BuildCoreUI(canvas);
		uiManager.coreUI = coreUI;
		uiManager.activeUI = coreUI;
		// Each remaining panel is a UIMaster made by Master under the same canvas. Their order
		// here only sets the order of their objects under the canvas.
		uiManager.mtxUI = BuildStore(canvas);
		uiManager.perkUI = BuildPerkUI(canvas);
		uiManager.videoUI = BuildVideoUI(canvas);
		uiManager.notificationUI = BuildNotificationUI(canvas);
		uiManager.playerUI = BuildPlayerUI(canvas);
		uiManager.bossKillUI = BuildBossKillUI(canvas);
	}

	/// <summary>A UIMaster on its own object, its main panel a child that pulses in (Expandable).</summary>
	static T Master<T>(Transform canvas, string name, string panelName, out Transform panel) where T : UIMaster
	{
		// The master sits on an object named by name, and its main panel is a separate child named
		// by panelName. The panel comes back through out so that callers can put an Expandable and
		// children on it without looking up mainPanel again.
		T master = Add<T>(canvas, name);
		panel = Child(master.transform, panelName).transform;
		// mainPanel and the out parameter are the same Transform. BuildBossKillSlots later adds
		// its slots under mainPanel, which ties them to this panel.
		master.mainPanel = panel;
		return master;
	}

	// ------------------------------------------------------------------ core screen

	static CoreUI BuildCoreUI(Transform canvas)
	{
		Transform panel;
		// The core panel pulses through this Expandable. Gold, gems, boss points and several
		// buttons below each get their own Expandable, so they can pulse apart from the panel.
		CoreUI core = Master<CoreUI>(canvas, "CoreUI", "CorePanel", out panel);
		core.expandable = panel.gameObject.AddComponent<Expandable>();

		// Currencies and distance.
		Text gold = Label(panel, "Gold");
		core.coinAmountText = gold;
		core.goldExpandable = gold.gameObject.AddComponent<Expandable>();
		Text gems = Label(panel, "Gems");
		core.gemAmountText = gems;
		core.gemExpandable = gems.gameObject.AddComponent<Expandable>();
		// The explicit cast succeeds only if the object's transform is a RectTransform. Otherwise
		// it throws InvalidCastException while the scene is being built, and the same holds for
		// the other RectTransform casts in this file.
		core.bossPointholder = (RectTransform)Child(panel, "BossPointHolder").transform;
		// The boss point label sits under its holder, not under the panel, so hiding the holder
		// hides the label as well.
		Text bossPoints = Label(core.bossPointholder, "BossPoints");
		core.bossPointAmountText = bossPoints;
		core.bossPointExpandable = bossPoints.gameObject.AddComponent<Expandable>();
		core.distanceText = Label(panel, "Distance");
		core.heartDistanceHolder = Child(panel, "HeartIcon").transform;
		core.skullDistanceHolder = Child(panel, "SkullIcon").transform;
		core.mode = Label(panel, "Mode");
		core.mainMessage = Label(panel, "Message");

		// The gem store button, hidden until the new-player deal button unlocks.
		core.gemHolder = (RectTransform)Child(panel, "GemHolder").transform;
		Button gemStore = Btn(core.gemHolder, "GemStore", () => uiManager.ShowMTXUI());
		// The core keeps only the button's image and an Expandable, not the Button itself.
		// Whatever changes its look works through those two.
		core.gemButton = gemStore.image;
		core.gemButtonExpandable = gemStore.gameObject.AddComponent<Expandable>();

		// The top bar: swap armies and the quest.
		core.top = Child(panel, "Top").transform;
		core.swapArmy = (RectTransform)Child(core.top, "SwapArmy").transform;
		// The swap area holds two children, the kill count and the "Swap armies!" text, so the
		// core can show either one by toggling its holder.
		Button swap = Btn(core.swapArmy, "SwapArmies", () => gameManager.OpenSwapNotification());
		core.swapButton = swap.image;
		core.swapButtonExpand = swap.gameObject.AddComponent<Expandable>();
		core.swapHolder = Child(core.swapArmy, "KillCount").transform;
		core.killCountTarget = Label(core.swapHolder, "Kills");
		core.swapText = Child(core.swapArmy, "SwapReady").transform;
		Label(core.swapText, "Text", "Swap armies!");
		core.questPanel = (RectTransform)Child(core.top, "Quest").transform;
		Button quest = Btn(core.questPanel, "QuestButton", () => uiManager.ShowActiveQuestPanel());
		// The quest icon sits inside the quest button, so clicking the icon also opens the active
		// quest panel.
		core.questIcon = Add<UICharacterIcon>(quest.transform, "questIcon");
		core.questTarget = Label(core.questPanel, "QuestTarget");

		// The boss fight panel.
		core.boss = Child(panel, "Boss").transform;
		core.bossExpandable = core.boss.gameObject.AddComponent<Expandable>();
		core.bossName = Label(core.boss, "BossName");
		core.bossTime = Label(core.boss, "BossTime");
		core.bossHealth = Add<ProgressBar>(core.boss, "BossHealth");
		core.bossIcon = Add<UICharacterIcon>(core.boss, "BossIcon");

		// Spell slots (cast by order 0, 1, 2) and their cooldowns.
		core.spell1 = Btn(panel, "Spell1", () => spellManager.CastSpell(0));
		core.spell2 = Btn(panel, "Spell2", () => spellManager.CastSpell(1));
		core.spell3 = Btn(panel, "Spell3", () => spellManager.CastSpell(2));
		core.spell1Image = core.spell1.image;
		core.spell2Image = core.spell2.image;
		core.spell3Image = core.spell3.image;
		core.spell1Cooldown = Label(core.spell1.transform, "Cooldown");
		core.spell2Cooldown = Label(core.spell2.transform, "Cooldown");
		core.spell3Cooldown = Label(core.spell3.transform, "Cooldown");

		// The tap button: the main hero attacks.
		Btn(panel, "TapButton", () => entityManager.MainPlayerTap()).gameObject.tag = "TapButton";

		// The tutorial hint, shown after five seconds until the tutorial is done.
		TutorialText tutorial = Add<TutorialText>(panel, "Tutorial");
		// The tutorial keeps the label's GameObject, not the Text, so it can switch the hint on
		// and off but has no handle to change its wording.
		tutorial.tutorialText = Label(tutorial.transform, "Hint", "Tap the screen to attack!").gameObject;

		// Menu buttons: the persistent ones, and one set a location.
		core.persistantMenuButtons = Child(panel, "Menu").transform;
		// The persistent row holds five tabs. Travel, achievements and powers each get an
		// Expandable so they can pulse; options and codes get none.
		Button travel = Btn(core.persistantMenuButtons, "TravelTab", () => core.PressTravelTab());
		core.travelButtonExpand = travel.gameObject.AddComponent<Expandable>();
		Button achieve = Btn(core.persistantMenuButtons, "AchievementsTab", () => core.PressAchievementsTab());
		core.achieveButtonExpand = achieve.gameObject.AddComponent<Expandable>();
		// The button is named PowersTab but calls PressGemTab, which opens the GemUI tab that
		// BuildGemUI titles "Powers".
		Button powers = Btn(core.persistantMenuButtons, "PowersTab", () => core.PressGemTab());
		core.powersButtonExpand = powers.gameObject.AddComponent<Expandable>();
		Btn(core.persistantMenuButtons, "OptionsTab", () => core.PressOptionsTab());
		Btn(core.persistantMenuButtons, "CodeTab", () => core.PressCodeTab());

		core.coreMenuButtons = Child(panel, "CoreMenu").transform;
		// HeroTab stores only its image as mainButton. SpellTab, like every location menu's
		// ResearchTab, calls PressResearchTab, so all of these open the same research tab.
		core.mainButton = Btn(core.coreMenuButtons, "HeroTab", () => core.PressHeroTab()).image;
		Button spells = Btn(core.coreMenuButtons, "SpellTab", () => core.PressResearchTab());
		core.spellButtonExpand = spells.gameObject.AddComponent<Expandable>();
		core.goodSpell = Child(spells.transform, "GoodSpellIcon").transform;
		core.evilSpell = Child(spells.transform, "EvilSpellIcon").transform;
		core.itemButton = Btn(core.coreMenuButtons, "ItemTab", () => core.PressItemTab());
		core.itemExpand = core.itemButton.gameObject.AddComponent<Expandable>();
		core.dpsBoostButton = Btn(core.coreMenuButtons, "DPSBoost", () => advertManager.WatchVidForDPSBoost());
		core.dpsBoostExpand = core.dpsBoostButton.gameObject.AddComponent<Expandable>();
		core.dpsBoostTime = Label(core.dpsBoostButton.transform, "Time");
		core.goldBoostButton = Btn(core.coreMenuButtons, "GoldBoost", () => advertManager.WatchVidForGoldBoost());
		core.goldBoostExpand = core.goldBoostButton.gameObject.AddComponent<Expandable>();
		core.goldBoostTime = Label(core.goldBoostButton.transform, "Time");

		// Each location menu is its own holder, so the core can show the set for the current
		// location by toggling one object. Buttons with the same name, such as ResearchTab, live
		// under different holders and do not clash.
		core.barracksMenuButtons = Child(panel, "BarracksMenu").transform;
		Btn(core.barracksMenuButtons, "ResearchTab", () => core.PressResearchTab());
		core.labMenuButtons = Child(panel, "LabMenu").transform;
		Btn(core.labMenuButtons, "ResearchTab", () => core.PressResearchTab());
		core.cursesMenuButtons = Child(panel, "CursesMenu").transform;
		Btn(core.cursesMenuButtons, "ResearchTab", () => core.PressResearchTab());
		core.mineMenuButtons = Child(panel, "PitMenu").transform;
		// The pit menu is the only location set with two tabs: the mine claim tab and research.
		Btn(core.mineMenuButtons, "MineClaimTab", () => core.PressMineClaimTab());
		Btn(core.mineMenuButtons, "ResearchTab", () => core.PressResearchTab());
		core.homeMenuButtons = Child(panel, "HomeMenu").transform;
		Btn(core.homeMenuButtons, "PrestigeTab", () => core.PressPrestigeTab());
		Btn(core.homeMenuButtons, "HomeTab", () => core.PressHomeTab());
		core.prisonMenuButtons = Child(panel, "PrisonMenu").transform;
		Btn(core.prisonMenuButtons, "UnlockCharacterTab", () => core.PressUnlockCharacterTab());
		core.cheatMenuButtons = Child(panel, "HermitMenu").transform;
		Btn(core.cheatMenuButtons, "CheatTab", () => core.PressCheatTab());
		core.battleMenuButtons = Child(panel, "BattleMenu").transform;
		Btn(core.battleMenuButtons, "BattleTab", () => core.PressBattleTab());
		GameObject shopMenu = Child(panel, "ShopMenu");
		// Unlike the other menu holders, which are stored as a Transform, the shop holder is
		// stored through the Image added to it.
		core.shopMenuButtons = shopMenu.AddComponent<Image>();
		Btn(shopMenu.transform, "ShopTab", () => core.PressShopTab());

		// The tab area: title, page and arrows, and the tabs.
		core.main = Child(panel, "Main").transform;
		core.tabTitle = Label(core.main, "TabTitle");
		core.movePanel = Child(core.main, "PageArrows").transform;
		core.pageNumberText = Label(core.movePanel, "Page");
		// The arrows step the page by -1 and +1. The page label sits beside them in PageArrows, so
		// hiding that holder hides the arrows and the page number together.
		Btn(core.movePanel, "PageLeft", () => core.ChangePageNumber(-1));
		Btn(core.movePanel, "PageRight", () => core.ChangePageNumber(1));

		// All fifteen tabs are built under core.main. Each is its own object, made through Tab<T>,
		// which sets its panel, title and whether the page arrows hide.
		core.heroUI = BuildHeroUI(core.main);
		core.researchUI = BuildResearchUI(core.main);
		core.travelUI = BuildTravelUI(core.main);
		core.gemUI = BuildGemUI(core.main);
		core.optionsUI = BuildOptionsUI(core.main);
		core.homeUI = BuildHomeUI(core.main);
		core.itemUI = BuildItemUI(core.main);
		core.achievementsUI = BuildAchievementsUI(core.main);
		core.unlockCharacterUI = BuildUnlockCharacterUI(core.main);
		core.cheatUI = BuildCheatUI(core.main);
		core.battleUI = BuildBattleUI(core.main);
		core.mineClaimUI = BuildMineClaimUI(core.main);
		core.prestigeUI = BuildPrestigeUI(core.main);
		core.shopUI = BuildShopUI(core.main);
		core.codeUI = BuildCodeUI(core.main);
		// Set in the inspector: the game reads both before it first switches tab or panel.
		core.activeTab = core.heroUI;
		// heroUI is also set as activeTab just above, so the core starts on the heroes tab.
		return core;
	}

	/// <summary>A tab: the component on its own panel object, which the core UI shows and hides.</summary>
	static T Tab<T>(Transform main, string name, string title, bool hideMovePanel) where T : UITab
	{
		// The component sits on the tab's own object, and panel is that object's transform. Hiding
		// the panel therefore disables the tab component with it.
		T tab = Add<T>(main, name);
		tab.panel = tab.transform;
		tab.tabName = title;
		// hideMovePanel is false for the six paged tabs (heroes, research, home, items,
		// achievements, hermit) and true for the other nine.
		tab.hideMovePanel = hideMovePanel;
		return tab;
	}

	static HeroUI BuildHeroUI(Transform main)
	{
		// The hero tab shows three rows. The row components hold their own data, so paging reuses
		// these three objects.
		HeroUI tab = Tab<HeroUI>(main, "Heroes", "Heroes", false);
		tab.upgradeButton1 = HeroRow(tab.transform, 1);
		tab.upgradeButton2 = HeroRow(tab.transform, 2);
		tab.upgradeButton3 = HeroRow(tab.transform, 3);
		return tab;
	}

	static UpgradeButton HeroRow(Transform parent, int n)
	{
		// n only builds names. For n = 2 this gives "Hero2", "HeroDetails2" and "UpgradeHero2".
		UpgradeButton row = Add<UpgradeButton>(parent, "Hero" + n);
		// The lambda captures this call's row local, so each button calls into its own row even
		// though the three rows are made by the same method.
		Button details = Btn(row.transform, "HeroDetails" + n, () => row.PressPlayerButton());
		row.characterIcon = Add<UICharacterIcon>(details.transform, "characterIcon");
		// The details button and the upgrade button each get an Expandable, so the portrait and
		// the upgrade button can pulse apart.
		row.characterExpandable = details.gameObject.AddComponent<Expandable>();
		row.upgradeButton = Btn(row.transform, "UpgradeHero" + n, () => row.PressButton());
		row.unlockExpandable = row.upgradeButton.gameObject.AddComponent<Expandable>();
		return row;
	}

	static ResearchUI BuildResearchUI(Transform main)
	{
		ResearchUI tab = Tab<ResearchUI>(main, "Research", "Research", false);
		tab.researchButton = ResearchCard(tab.transform, "ResearchCard", "Research");
		return tab;
	}

	static ResearchButton ResearchCard(Transform parent, string name, string buttonName)
	{
		// buttonName is a parameter so that the home tab can give its two cards distinct button
		// names while the research tab keeps "Research".
		ResearchButton card = Add<ResearchButton>(parent, name);
		card.upgradeButton = Btn(card.transform, buttonName, () => card.PressButton());
		return card;
	}

	static TravelUI BuildTravelUI(Transform main)
	{
		TravelUI tab = Tab<TravelUI>(main, "Travel", "Travel", true);
		// Both maps are children of the travel tab. The tab can show the good or the evil map by
		// toggling one of these two holders.
		tab.goodMap = Child(tab.transform, "GoodMap").transform;
		tab.evilMap = Child(tab.transform, "EvilMap").transform;
		// Both arrays hold nine stops in the same slot order. The good map's Barracks and Lab sit
		// at the indexes where the evil map has Curses and Pit; the other seven slots match by
		// kind.
		tab.goodTravelButtons = new TravelButton[]
		{
			TravelStop(tab.goodMap, LocationID.GoodMain), TravelStop(tab.goodMap, LocationID.GoodHome),
			TravelStop(tab.goodMap, LocationID.GoodBarracks), TravelStop(tab.goodMap, LocationID.GoodLab),
			TravelStop(tab.goodMap, LocationID.GoodShop), TravelStop(tab.goodMap, LocationID.GoodPrison),
			TravelStop(tab.goodMap, LocationID.GoodHermit), TravelStop(tab.goodMap, LocationID.GoodTemple),
			TravelStop(tab.goodMap, LocationID.GoodBattle),
		};
		tab.evilTravelButtons = new TravelButton[]
		{
			TravelStop(tab.evilMap, LocationID.EvilMain), TravelStop(tab.evilMap, LocationID.EvilHome),
			TravelStop(tab.evilMap, LocationID.EvilCurses), TravelStop(tab.evilMap, LocationID.EvilPit),
			TravelStop(tab.evilMap, LocationID.EvilShop), TravelStop(tab.evilMap, LocationID.EvilPrison),
			TravelStop(tab.evilMap, LocationID.EvilHermit), TravelStop(tab.evilMap, LocationID.EvilTemple),
			TravelStop(tab.evilMap, LocationID.EvilBattle),
		};
		return tab;
	}

	static TravelButton TravelStop(Transform map, LocationID id)
	{
		// Object names come from the enum, so LocationID.GoodLab gives an object "GoodLab" with a
		// button "TravelGoodLab". The stop also keeps the id, so Travel does not depend on the
		// name.
		TravelButton stop = Add<TravelButton>(map, id.ToString());
		stop.locationID = id;
		stop.locationButton = Btn(stop.transform, "Travel" + id, () => stop.Travel());
		// The location icon is the button's own image, not a separate child.
		stop.icon = stop.locationButton.image;
		stop.expandable = stop.locationButton.gameObject.AddComponent<Expandable>();
		return stop;
	}

	static GemUI BuildGemUI(Transform main)
	{
		GemUI tab = Tab<GemUI>(main, "Powers", "Powers", true);
		// Each power button calls levelManager directly, and its Text label is a child of that
		// button, so the tab can relabel each power in place.
		tab.dashButton = Btn(tab.transform, "Dash", () => levelManager.Dash());
		tab.dashText = Label(tab.dashButton.transform, "Text");
		tab.goldRainButton = Btn(tab.transform, "GoldRain", () => levelManager.RainGold());
		tab.goldText = Label(tab.goldRainButton.transform, "Text");
		tab.doomButton = Btn(tab.transform, "Doom", () => levelManager.Doom());
		tab.doomText = Label(tab.doomButton.transform, "Text");
		return tab;
	}

	static OptionsUI BuildOptionsUI(Transform main)
	{
		OptionsUI tab = Tab<OptionsUI>(main, "Options", "Options", true);
		// Music and sound keep only their button images, which is all the options tab has for
		// showing the toggle state.
		tab.music = Btn(tab.transform, "MusicToggle", () => soundManager.ToggleMusic()).image;
		tab.sound = Btn(tab.transform, "SoundToggle", () => soundManager.ToggleSound()).image;
		// This buys the same double gold package, cast to int, as the store's BuyDoubleGold
		// button, so both offers go through one purchase path.
		tab.goldenDevilButton = Btn(tab.transform, "DoubleGoldOffer", () => inApp.PurchasePackage((int)MTXBundles.doubleGoldID));
		tab.goldenDevilPrice = Label(tab.goldenDevilButton.transform, "Price");
		tab.goldenDevilDesc = Label(tab.transform, "DoubleGoldDesc");
		tab.boss = Btn(tab.transform, "Leaderboard", () => gameManager.ShowLeaderboard()).image;
		Btn(tab.transform, "Credits", () => uiManager.ShowCredits());
		// Five link buttons sit under the Links holder. The iOSLinks holder gets no buttons here,
		// so the tab can show one holder or the other.
		tab.androidHolder = Child(tab.transform, "Links").transform;
		Btn(tab.androidHolder, "Facebook", () => gameManager.OpenFacebook());
		Btn(tab.androidHolder, "Twitter", () => gameManager.OpenTwitter());
		Btn(tab.androidHolder, "ClickerTown", () => gameManager.OpenClickerTown());
		Btn(tab.androidHolder, "MoreGoldNow", () => gameManager.OpenMoreGoldNow());
		Btn(tab.androidHolder, "LevelUp", () => gameManager.OpenLevelUp());
		tab.iOSHolder = Child(tab.transform, "iOSLinks").transform;
		return tab;
	}

	static HomeUI BuildHomeUI(Transform main)
	{
		HomeUI tab = Tab<HomeUI>(main, "Home", "Home", false);
		// The two home cards use the shared ResearchCard maker with distinct object and button
		// names.
		tab.researchButton1 = ResearchCard(tab.transform, "HomeCard1", "HomeResearch1");
		tab.researchButton2 = ResearchCard(tab.transform, "HomeCard2", "HomeResearch2");
		return tab;
	}

	static ItemUI BuildItemUI(Transform main)
	{
		ItemUI tab = Tab<ItemUI>(main, "Items", "Items", false);
		tab.itemButton1 = ItemRow(tab.transform, 1);
		tab.itemButton2 = ItemRow(tab.transform, 2);
		tab.itemButton3 = ItemRow(tab.transform, 3);
		tab.itemButton4 = ItemRow(tab.transform, 4);
		// The empty message is stored as a Transform, so the tab can toggle it without changing
		// its text.
		tab.emptyText = Label(tab.transform, "Empty", "You own no items yet.").transform;
		return tab;
	}

	static ItemButton ItemRow(Transform parent, int n)
	{
		ItemButton row = Add<ItemButton>(parent, "Item" + n);
		row.itemButton = Btn(row.transform, "ItemDetails" + n, () => row.PressButton());
		row.spellIcon = row.itemButton.image;
		return row;
	}

	static AchievementsUI BuildAchievementsUI(Transform main)
	{
		AchievementsUI tab = Tab<AchievementsUI>(main, "Achievements", "Achievements", false);
		tab.achievementButton1 = AchievementRow(tab.transform, 1);
		tab.achievementButton2 = AchievementRow(tab.transform, 2);
		tab.achievementButton3 = AchievementRow(tab.transform, 3);
		return tab;
	}

	static AchievementButton AchievementRow(Transform parent, int n)
	{
		AchievementButton row = Add<AchievementButton>(parent, "Achievement" + n);
		row.upgradeButton = Btn(row.transform, "ClaimAchievement" + n, () => row.PressButton());
		return row;
	}

	static UnlockCharacterUI BuildUnlockCharacterUI(Transform main)
	{
		UnlockCharacterUI tab = Tab<UnlockCharacterUI>(main, "Prison", "Prison", true);
		tab.costHolder = Child(tab.transform, "Cost").transform;
		// The price label's text is set once here and is not kept in any field, so the tab has no
		// handle to change it later.
		Label(tab.costHolder, "Price", "-500");
		// Buying the current hero and unlocking the next one are two separate entity manager
		// calls. Each has its own holder, and a Freed or NextFreed holder stands beside each one.
		Btn(tab.costHolder, "BuyHero", () => entityManager.PurchaseEntity());
		tab.unlockedHolder = Child(tab.transform, "Freed").transform;
		tab.nextCostHolder = Child(tab.transform, "NextCost").transform;
		tab.nextCharacterCost = Label(tab.nextCostHolder, "nextCharacterCost");
		Btn(tab.nextCostHolder, "UnlockNextHero", () => entityManager.UnlockNextPlayerCharacter());
		tab.nextUnlockedHolder = Child(tab.transform, "NextFreed").transform;
		return tab;
	}

	static CheatUI BuildCheatUI(Transform main)
	{
		CheatUI tab = Tab<CheatUI>(main, "Hermit", "Hermit", false);
		tab.cheatButton1 = CheatRow(tab.transform, 1);
		tab.cheatButton2 = CheatRow(tab.transform, 2);
		return tab;
	}

	static CheatButton CheatRow(Transform parent, int n)
	{
		CheatButton row = Add<CheatButton>(parent, "CheatRow" + n);
		row.upgradeButton = Btn(row.transform, "Cheat" + n, () => row.PressButton());
		return row;
	}

	static BattleUI BuildBattleUI(Transform main)
	{
		BattleUI tab = Tab<BattleUI>(main, "Battle", "Battle", true);
		// The battle tab holds no fields of its own here. Its single button only asks the level
		// manager for the battle confirmation.
		Btn(tab.transform, "StartBattle", () => levelManager.ShowBattleConfirm());
		return tab;
	}

	static MineClaimUI BuildMineClaimUI(Transform main)
	{
		MineClaimUI tab = Tab<MineClaimUI>(main, "Mines", "Mines", true);
		// These lambdas capture the local tab, which is already assigned when they are built.
		// Clicks therefore reach this MineClaimUI instance.
		tab.goldMineButton = Btn(tab.transform, "ClaimGoldMine", () => tab.PressGoldMineButton());
		tab.gemMineButton = Btn(tab.transform, "ClaimGemMine", () => tab.PressGemMineButton());
		return tab;
	}

	static PrestigeUI BuildPrestigeUI(Transform main)
	{
		PrestigeUI tab = Tab<PrestigeUI>(main, "Prestige", "Prestige", true);
		// The victory item button keeps both the Button and its image, so the tab can swap the
		// shown item icon.
		tab.itemButton = Btn(tab.transform, "VictoryItem", () => tab.PressItemButton());
		tab.itemIcon = tab.itemButton.image;
		tab.resetButton = Btn(tab.transform, "ResetBattleDistance", () => gameManager.StartResetDistance());
		return tab;
	}

	static ShopUI BuildShopUI(Transform main)
	{
		ShopUI tab = Tab<ShopUI>(main, "Shop", "Shop", true);
		// The two buy buttons share one handler. The bool picks the offer: false buys the item of
		// the day and true buys the potion.
		Btn(tab.transform, "BuyItemOfTheDay", () => tab.PressBuyButton(false));
		Btn(tab.transform, "BuyPotionOfTheDay", () => tab.PressBuyButton(true));
		Btn(tab.transform, "RefreshShop", () => tab.PressRefreshButton());
		return tab;
	}

	static CodeUI BuildCodeUI(Transform main)
	{
		CodeUI tab = Tab<CodeUI>(main, "Codes", "Codes", true);
		// Ten digit strings, "0" to "9", that the dials step through.
		tab.codeNumbers = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
		// Four dials, each with an up and a down button.
		tab.codeButtons = new CodeButton[4];
		for (int i = 0; i < tab.codeButtons.Length; i++)
		{
			// n is only for names: i = 0 gives "Dial1", "CodeUp1" and "CodeDown1". dial is
			// declared inside the loop, so each pair of lambdas gets its own dial.
			int n = i + 1;
			CodeButton dial = Add<CodeButton>(tab.transform, "Dial" + n);
			// Each dial starts showing "0", which is the first entry of codeNumbers.
			dial.codeNumberText = Label(dial.transform, "Digit", "0");
			Btn(dial.transform, "CodeUp" + n, () => dial.PressUpButton());
			Btn(dial.transform, "CodeDown" + n, () => dial.PressDownButton());
			tab.codeButtons[i] = dial;
		}
		// CheckCode is called once on the tab, which holds all four dials in codeButtons.
		Btn(tab.transform, "CheckCode", () => tab.CheckCode());
		return tab;
	}

	// ------------------------------------------------------------------ the other panels

	static MTXUI BuildStore(Transform canvas)
	{
		Transform panel;
		MTXUI store = Master<MTXUI>(canvas, "StoreUI", "StorePanel", out panel);
		store.expandable = panel.gameObject.AddComponent<Expandable>();
		store.gemAmount = Label(panel, "Gems");
		// The four gem packages follow one pattern: the button buys its MTXBundles id, cast to
		// int, and a Price label is a child of that button.
		store.gemSmallButton = Btn(panel, "BuySmallGems", () => inApp.PurchasePackage((int)MTXBundles.smallGemsID));
		store.gemSmallText = Label(store.gemSmallButton.transform, "Price");
		store.gemMediumButton = Btn(panel, "BuyMediumGems", () => inApp.PurchasePackage((int)MTXBundles.mediumGemsID));
		store.gemMediumText = Label(store.gemMediumButton.transform, "Price");
		store.gemLargeButton = Btn(panel, "BuyLargeGems", () => inApp.PurchasePackage((int)MTXBundles.largeGemsID));
		store.gemLargeText = Label(store.gemLargeButton.transform, "Price");
		store.gemHugeButton = Btn(panel, "BuyHugeGems", () => inApp.PurchasePackage((int)MTXBundles.hugeGemsID));
		store.gemHugeText = Label(store.gemHugeButton.transform, "Price");
		// The new player deal and double gold offers sit in their own holders, so the store can
		// hide either offer as a whole.
		store.newPlayerDealPanel = Child(panel, "NewPlayerDeal").transform;
		store.newPlayerButton = Btn(store.newPlayerDealPanel, "BuyNewPlayerDeal", () => inApp.PurchasePackage((int)MTXBundles.newPlayerID));
		store.newPlayerText = Label(store.newPlayerButton.transform, "Price");
		store.goldDevilPanel = Child(panel, "DoubleGold").transform;
		store.goldDevilButton = Btn(store.goldDevilPanel, "BuyDoubleGold", () => inApp.PurchasePackage((int)MTXBundles.doubleGoldID));
		store.goldDevilText = Label(store.goldDevilButton.transform, "Price");
		// The back button is not stored; the store returns to the game through its own method.
		Btn(panel, "StoreBack", () => store.ReturnToGame());
		return store;
	}

	static PerkUI BuildPerkUI(Transform canvas)
	{
		Transform panel;
		PerkUI perks = Master<PerkUI>(canvas, "PerkUI", "PerkPanel", out panel);
		perks.expandable = panel.gameObject.AddComponent<Expandable>();
		perks.perkButton1 = PerkChoice(panel, 1);
		perks.perkButton2 = PerkChoice(panel, 2);
		// Refreshing goes to the perk manager, not to the perk UI.
		Btn(panel, "RefreshPerks", () => perkManager.StartRefresh());
		return perks;
	}

	static PerkButton PerkChoice(Transform parent, int n)
	{
		// Unlike Btn, which is given a parent and a name, BtnOn is given the perk's own object.
		// The PerkButton component and the click handler therefore share one object.
		GameObject go = Child(parent, "Perk" + n);
		PerkButton choice = go.AddComponent<PerkButton>();
		BtnOn(go, () => choice.PressButton());
		return choice;
	}

	static VideoUI BuildVideoUI(Transform canvas)
	{
		Transform panel;
		VideoUI video = Master<VideoUI>(canvas, "VideoUI", "VideoPanel", out panel);
		video.expandable = panel.gameObject.AddComponent<Expandable>();
		video.titleText = Label(panel, "Title");
		video.rewardText = Label(panel, "Reward");
		// Offer and Watched are two holders, for before and after the video, so the panel can show
		// either one.
		video.offerHolder = Child(panel, "Offer").transform;
		Button accept = Btn(video.offerHolder, "VideoAccept", () => advertManager.PressAcceptButton());
		video.acceptText = Label(accept.transform, "Text");
		// The cancel call goes to the advert manager under the name PressCancleButton, exactly as
		// written there.
		Btn(video.offerHolder, "VideoCancel", () => advertManager.PressCancleButton());
		video.watchedHolder = Child(panel, "Watched").transform;
		Btn(video.watchedHolder, "VideoCollect", () => advertManager.ReturnFromVideo());
		return video;
	}

	static NotificationUI BuildNotificationUI(Transform canvas)
	{
		Transform panel;
		NotificationUI note = Master<NotificationUI>(canvas, "NotificationUI", "NotificationPanel", out panel);
		note.expandable = panel.gameObject.AddComponent<Expandable>();
		// Four saying holders, one for each side and mood, each with a default line, so the
		// notification can show the holder that fits the outcome.
		note.goodPositiveSayings = Child(panel, "GoodPositive").transform;
		Label(note.goodPositiveSayings, "Saying", "Wonderful!");
		note.goodNegativeSayings = Child(panel, "GoodNegative").transform;
		Label(note.goodNegativeSayings, "Saying", "Oh dear...");
		note.evilPositiveSayings = Child(panel, "EvilPositive").transform;
		Label(note.evilPositiveSayings, "Saying", "Excellent!");
		note.evilNegativeSayings = Child(panel, "EvilNegative").transform;
		Label(note.evilNegativeSayings, "Saying", "Curses!");
		note.yesButton = Btn(panel, "NotificationYes", () => note.PressYesButton());
		// The yes and no buttons are also kept as RectTransforms, so the notification can move or
		// resize them directly.
		note.yesButtonTransform = (RectTransform)note.yesButton.transform;
		note.confirmText = Label(note.yesButton.transform, "Text");
		note.noButton = Btn(panel, "NotificationNo", () => note.PressNoButton());
		note.noButtonTransform = (RectTransform)note.noButton.transform;
		// The third button calls PressCheatbutton, exactly as that method is named on
		// NotificationUI.
		note.cheatButton = Btn(panel, "NotificationCheat", () => note.PressCheatbutton());
		return note;
	}

	static PlayerUI BuildPlayerUI(Transform canvas)
	{
		Transform panel;
		PlayerUI player = Master<PlayerUI>(canvas, "PlayerUI", "HeroPanel", out panel);
		player.expandable = panel.gameObject.AddComponent<Expandable>();
		player.nextRankButton = Btn(panel, "RankUp", () => player.IncreaseRank());
		// The next rank icon is an Image placed inside the rank up button, so it shows on the
		// button.
		player.nextRankIcon = Add<Image>(player.nextRankButton.transform, "nextRankIcon");
		Btn(panel, "RankHistory", () => player.ShowRankHistory());
		Btn(panel, "HeroBack", () => player.ReturnToGame());
		return player;
	}

	static BossKillUI BuildBossKillUI(Transform canvas)
	{
		Transform panel;
		BossKillUI kill = Master<BossKillUI>(canvas, "BossKillUI", "BossKillPanel", out panel);
		kill.expandable = panel.gameObject.AddComponent<Expandable>();
		// Each of the three rewards is an object with its own Expandable, so each reward can pulse
		// on its own.
		kill.bossPointReward = Add<Expandable>(panel, "BossPointReward");
		kill.gemReward = Add<Expandable>(panel, "GemReward");
		kill.itemReward = Add<Expandable>(panel, "ItemReward");
		Btn(panel, "BossKillContinue", () =>
		{
			// A pending message takes precedence: ShowCoreUI runs only when TryToShowMessage
			// returns false.
			if (!gameManager.TryToShowMessage())
			{
				uiManager.ShowCoreUI();
			}
		});
		return kill;
	}

	/// <summary>One boss portrait a boss of the shorter side's list (after the data exists).</summary>
	static void BuildBossKillSlots()
	{
		// This reads uiManager.bossKillUI and its mainPanel, so it must run after BuildUI.
		BossKillUI kill = uiManager.bossKillUI;
		int count = 0;
		// If either boss list is null, count stays 0 and the three arrays are empty, so the screen
		// has no portraits.
		if (entityManager.goodBosses != null && entityManager.evilBosses != null)
		{
			// With 5 good bosses and 4 evil bosses, count is 4, which gives slots Boss1 to Boss4.
			count = Mathf.Min(entityManager.goodBosses.Length, entityManager.evilBosses.Length);
		}
		kill.characterIcons = new UICharacterIcon[count];
		kill.characterText = new Text[count];
		kill.characterExpandable = new Expandable[count];
		for (int i = 0; i < count; i++)
		{
			// The slots go under the panel that Master stored. Index i is shared by all three
			// arrays, so characterIcons[i], characterText[i] and characterExpandable[i] all belong
			// to one slot.
			GameObject slot = Child(kill.mainPanel, "Boss" + (i + 1));
			kill.characterExpandable[i] = slot.AddComponent<Expandable>();
			kill.characterIcons[i] = Add<UICharacterIcon>(slot.transform, "Icon");
			kill.characterText[i] = Label(slot.transform, "State");
		}
	}
}
