// The start: the Main scene's prefabs (entity bases, pickups, projectiles, effects), kept under the inactive root "Prefabs".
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
}
