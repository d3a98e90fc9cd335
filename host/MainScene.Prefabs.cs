// The start: the Main scene's prefabs (entity bases, pickups, projectiles, effects), kept under the inactive root "Prefabs".
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainScene
{
	static void BuildPrefabs()
	{
		// Enemy, boss, quest giver and tower bases; the data gives them skins and names.
		entityManager.enemyBase = Entity<EnemyEntity>("Enemy");
		entityManager.enemyBase.ice = Child(entityManager.enemyBase.transform, "ice").transform;
		entityManager.bossBase = Entity<BossEntity>("Boss");
		entityManager.questGiverBase = Entity<GameEvent>("QuestGiver");
		entityManager.questGiverBase.enemyID = EnemyID.QuestGiver;
		entityManager.goodTower = Entity<TowerEntity>("GoodTower");
		entityManager.goodTower.enemyID = EnemyID.Tower;
		entityManager.evilTower = Entity<TowerEntity>("EvilTower");
		entityManager.evilTower.enemyID = EnemyID.Tower;
		entityManager.evilTower.evil = true;

		// Mascots and the special skeletons (sheep curse, the notification's devil and genie).
		entityManager.goodMascot = Entity<Mascot>("GoodMascot");
		entityManager.evilMascot = Entity<Mascot>("EvilMascot");
		entityManager.evilMascot.evil = true;
		entityManager.sheepSkeleton = MakeSkeleton(prefabRoot, "Sheep");
		entityManager.devilSkeleton = MakeSkeleton(prefabRoot, "Devil");
		entityManager.genieSkeleton = MakeSkeleton(prefabRoot, "Genie");

		// The enemy health bar: the fill is scaled along x.
		entityManager.enemyHealthBar = Prefab<ProgressBar>("EnemyHealthBar");
		entityManager.enemyHealthBar.fill = Child(entityManager.enemyHealthBar.transform, "fill").transform;

		// Flying coin and bomb, tapped in the air.
		entityManager.flyingCoin = Prefab<FlyingCoin>("FlyingCoin");
		entityManager.flyingCoin.gameObject.AddComponent<SpriteRenderer>();
		entityManager.flyingCoin.colliderToCheck = entityManager.flyingCoin.gameObject.AddComponent<BoxCollider2D>();
		entityManager.flyingCoin.particleSystem = Prefab<ParticleSystem>("FlyingCoinBurst");
		entityManager.flyingBomb = Prefab<FlyingBomb>("FlyingBomb");
		entityManager.flyingBomb.gameObject.AddComponent<SpriteRenderer>();
		entityManager.flyingBomb.colliderToCheck = entityManager.flyingBomb.gameObject.AddComponent<BoxCollider2D>();
		entityManager.flyingBomb.particleSystem = Prefab<ParticleSystem>("FlyingBombBlast");

		// Pickups: coin, gem, and the boss points of each side.
		levelManager.coin = Pickup("Coin", false, false);
		levelManager.gem = Pickup("Gem", true, false);
		levelManager.goodBossPoint = Pickup("GoodBossPoint", false, true);
		levelManager.evilBossPoint = Pickup("EvilBossPoint", false, true);

		// The finger tap effects on the tap button.
		levelManager.goodTap = TapEffect("GoodTap");
		levelManager.evilTap = TapEffect("EvilTap");

		// Projectiles of the army research and the fireball spell.
		researchManager.arrows = Missile("Arrow");
		researchManager.fireArrows = Missile("FireArrow");
		researchManager.rocks = Missile("Rock");
		researchManager.potion = Missile("Potion");
		researchManager.cannonball = Missile("Cannonball");
		spellManager.fireball = Missile("Fireball");

		// The critical hit text.
		CriticalText critical = Prefab<CriticalText>("CriticalText");
		critical.gameObject.AddComponent<Text>().text = "Critical!";
		critical.expandable = critical.gameObject.AddComponent<Expandable>();
		uiManager.criticalText = critical;
	}

	static Coin Pickup(string name, bool gem, bool bossCurrency)
	{
		Coin coin = Prefab<Coin>(name);
		coin.isGem = gem;
		coin.isBossCurrency = bossCurrency;
		coin.image = Child(coin.transform, "image").transform;
		coin.image.gameObject.AddComponent<SpriteRenderer>();
		coin.particles = Add<ParticleSystem>(coin.transform, "particles");
		coin.colliderToCheck = coin.gameObject.AddComponent<BoxCollider2D>();
		coin.gameObject.AddComponent<Rigidbody2D>();
		return coin;
	}

	static FingerTouchAnim TapEffect(string name)
	{
		FingerTouchAnim tap = Prefab<FingerTouchAnim>(name);
		tap.destroyTime = 0.5f;
		tap.particleSystems = new ParticleSystem[] { Add<ParticleSystem>(tap.transform, "particles") };
		return tap;
	}

	static Projectile Missile(string name)
	{
		Projectile missile = Prefab<Projectile>(name);
		missile.gameObject.AddComponent<SpriteRenderer>();
		return missile;
	}

	/// <summary>
	/// The scenery components in the location backgrounds (after the locations exist): the shops'
	/// items of the day, the prisons' cages, the curse stacks of the evil temple (EvilCurses) and
	/// the pit's captured prisoners. They run on the background's copy while the player is there.
	/// </summary>
	static void BuildScenery()
	{
		foreach (Location location in levelManager.goodLocations.Concat(levelManager.evilLocations))
		{
			Transform scene = location.locationBackground.transform;
			switch (location.locationID)
			{
				case LocationID.GoodShop:
				case LocationID.EvilShop:
					Shop shop = Add<Shop>(scene, "Shop");
					shop.item1 = Add<SpriteRenderer>(shop.transform, "item1");
					shop.item2 = Add<SpriteRenderer>(shop.transform, "item2");
					break;
				case LocationID.GoodPrison:
				case LocationID.EvilPrison:
					Cage cage = Add<Cage>(scene, "Cage");
					cage.prisoner = Rig(cage.transform, "prisoner");
					Cage purchasable = Add<Cage>(scene, "PurchasableCage");
					purchasable.purchasableCage = true;
					purchasable.prisoner = Rig(purchasable.transform, "prisoner");
					break;
				case LocationID.EvilCurses:
					Temple temple = Add<Temple>(scene, "Temple");
					temple.stack1 = Pieces(temple.transform, "stack1", 4);
					temple.curse1 = Add<SpriteRenderer>(temple.stack1[0].parent, "curse1").transform;
					temple.stack2 = Pieces(temple.transform, "stack2", 4);
					temple.curse2 = Add<SpriteRenderer>(temple.stack2[0].parent, "curse2").transform;
					temple.stack3 = Pieces(temple.transform, "stack3", 4);
					temple.curse3 = Add<SpriteRenderer>(temple.stack3[0].parent, "curse3").transform;
					break;
				case LocationID.EvilPit:
					ResearchCharacterController mine = Add<ResearchCharacterController>(scene, "MinePrisoners");
					mine.researchID = ResearchID.EvilPitsMineGold;
					mine.characters = Pieces(mine.transform, "prisoners", 4);
					ResearchCharacterController labour = Add<ResearchCharacterController>(scene, "Labourers");
					labour.researchID = ResearchID.EvilPitsOfflineGold;
					labour.checkForUnlockInstead = true;
					labour.characters = Pieces(labour.transform, "labourers", 2);
					break;
			}
		}
	}

	/// <summary>A row of sprite objects under a new holder, shown one by one by the scenery.</summary>
	static Transform[] Pieces(Transform parent, string name, int count)
	{
		Transform holder = Child(parent, name).transform;
		Transform[] pieces = new Transform[count];
		for (int i = 0; i < count; i++)
		{
			pieces[i] = Add<SpriteRenderer>(holder, name + (i + 1)).transform;
		}
		return pieces;
	}
}
