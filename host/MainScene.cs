// The start: builds the game's Main scene in C#, joining the real classes as the inspector would.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the Main scene. Every root is made inactive at once, filled, and activated at the end
/// (GameManager root first), so every field is set before any Awake. Prefabs live under the
/// inactive root "Prefabs", which is never activated. The game's data comes from BuildData()
/// (MainScene.Data.cs), called once the managers, UI and prefab bases exist.
/// </summary>
public static partial class MainScene
{
	// ---- what the data (MainScene.Data.cs) and the tests may reach ----
	public static GameManager gameManager;
	public static SaveManager saveManager;
	public static CameraManager cameraManager;
	public static EntityManager entityManager;
	public static LevelManager levelManager;
	public static BackgroundManager backgroundManager;
	public static UIManager uiManager;
	public static SoundManager soundManager;
	public static Flurry flurry;
	public static SpellManager spellManager;
	public static ResearchManager researchManager;
	public static PerkManager perkManager;
	public static ItemManager itemManager;
	public static QuestManager questManager;
	public static ConversationManager conversationManager;
	public static AchievementManager achievementManager;
	public static CheatManager cheatManager;
	public static MessageManager messageManager;
	public static AdvertManager advertManager;
	public static PlayGameServicesScript playGameServices;
	public static InApp inApp;
	public static GameCenter gameCenter;
	public static Transitioner transitioner;
	public static CoreUI coreUI;

	/// <summary>Inactive root: prefabs (get no messages; Instantiate copies them).</summary>
	public static Transform prefabRoot;
	/// <summary>Active root for data components (locations, research, perks, items, ...).</summary>
	public static Transform dataRoot;

	static List<GameObject> roots;

	public static void Build()
	{
		roots = new List<GameObject>();

		GameObject gmRoot = Root("GameManager");
		gameManager = gmRoot.AddComponent<GameManager>();
		saveManager = Add<SaveManager>(gmRoot.transform, "SaveManager");
		cameraManager = Add<CameraManager>(gmRoot.transform, "CameraManager");
		entityManager = Add<EntityManager>(gmRoot.transform, "EntityManager");
		levelManager = Add<LevelManager>(gmRoot.transform, "LevelManager");
		backgroundManager = Add<BackgroundManager>(gmRoot.transform, "BackgroundManager");
		soundManager = Add<SoundManager>(gmRoot.transform, "SoundManager");
		flurry = Add<Flurry>(gmRoot.transform, "Flurry");
		spellManager = Add<SpellManager>(gmRoot.transform, "SpellManager");
		researchManager = Add<ResearchManager>(gmRoot.transform, "ResearchManager");
		perkManager = Add<PerkManager>(gmRoot.transform, "PerkManager");
		itemManager = Add<ItemManager>(gmRoot.transform, "ItemManager");
		questManager = Add<QuestManager>(gmRoot.transform, "QuestManager");
		conversationManager = Add<ConversationManager>(gmRoot.transform, "ConversationManager");
		achievementManager = Add<AchievementManager>(gmRoot.transform, "AchievementManager");
		cheatManager = Add<CheatManager>(gmRoot.transform, "CheatManager");
		messageManager = Add<MessageManager>(gmRoot.transform, "MessageManager");
		advertManager = Add<AdvertManager>(gmRoot.transform, "AdvertManager");
		inApp = Add<InApp>(gmRoot.transform, "InApp");
		playGameServices = Add<PlayGameServicesScript>(gmRoot.transform, "PlayGameServices");
		gameCenter = Add<GameCenter>(gmRoot.transform, "GameCenter");

		gameManager.versionNumber = "1.0";
		gameManager.entityManager = entityManager;
		gameManager.cameraManager = cameraManager;
		gameManager.levelManager = levelManager;
		gameManager.saveManager = saveManager;
		gameManager.soundManager = soundManager;
		gameManager.backgroundManager = backgroundManager;
		gameManager.spellManager = spellManager;
		gameManager.researchManager = researchManager;
		gameManager.perkManager = perkManager;
		gameManager.itemManager = itemManager;
		gameManager.conversationManager = conversationManager;
		gameManager.achievementManager = achievementManager;
		gameManager.cheatManager = cheatManager;
		gameManager.messageManager = messageManager;
		gameManager.questManager = questManager;
		gameManager.flurry = flurry;
		gameManager.advertManager = advertManager;
		gameManager.playGameServices = playGameServices;
		gameManager.inApp = inApp;
		gameManager.gameCenter = gameCenter;

		// The camera: a holder the CameraManager moves, with the camera tagged MainCamera.
		GameObject camRoot = Root("CameraHolder");
		GameObject camObject = Child(camRoot.transform, "Main Camera");
		camObject.tag = "MainCamera";
		Camera camera = camObject.AddComponent<Camera>();
		cameraManager.mainCamera = camera;
		cameraManager.cameraHolder = camRoot.transform;
		cameraManager.targetSize = camera.orthographicSize;

		Root("EventSystem").AddComponent<EventSystem>();

		// Sky and scenery the BackgroundManager draws on.
		GameObject backgrounds = Root("Backgrounds");
		backgroundManager.sky = Add<SpriteRenderer>(backgrounds.transform, "Sky");
		backgroundManager.skyBackground = Add<SpriteRenderer>(backgrounds.transform, "SkyBackground");

		// Sound sources.
		soundManager.musicSource = Add<AudioSource>(soundManager.transform, "MusicSource");
		soundManager.musicSource.loop = true;
		soundManager.soundSource = Add<AudioSource>(soundManager.transform, "SoundSource");

		// The transition played on travel, swap and battle.
		GameObject transRoot = Root("Transitioner");
		transitioner = transRoot.AddComponent<Transitioner>();
		transitioner.goodTextures = Textures("goodTexture", 2);
		transitioner.evilTextures = Textures("evilTexture", 2);
		transitioner.WipeTextures = Textures("wipeTexture", 3);
		levelManager.transitioner = transitioner;

		playGameServices.distanceLeaderboardID = "leaderboard_distance";
		playGameServices.evilWinsLeaderboardID = "leaderboard_evil_wins";
		playGameServices.goodWinsLeaderboardID = "leaderboard_good_wins";

		GameObject canvas = Root("Canvas", true);
		BuildUI(canvas.transform);

		GameObject data = Root("Data");
		dataRoot = data.transform;

		// Never activated: Instantiate copies these.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		prefabRoot = prefabs.transform;
		BuildPrefabs();

		BuildData();
		BuildScenery();

		// Still-empty art and widget fields get blank placeholders.
		FillAll(gmRoot);
		FillAll(camRoot);
		FillAll(transRoot);
		FillAll(canvas);
		FillAll(data);
		FillAll(prefabs);

		foreach (GameObject root in roots)
		{
			root.SetActive(true);
		}
	}

	// ------------------------------------------------------------------ helpers

	/// <summary>A new scene root, inactive until Build ends.</summary>
	public static GameObject Root(string name, bool ui = false)
	{
		GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	/// <summary>A child object; a UI child (RectTransform) when the parent is one or ui is set.</summary>
	public static GameObject Child(Transform parent, string name, bool ui = false)
	{
		bool isUI = ui || parent is RectTransform;
		GameObject go = isUI ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		go.transform.SetParent(parent, false);
		return go;
	}

	public static T Add<T>(Transform parent, string name) where T : Component
	{
		return (T)Add(typeof(T), parent, name);
	}

	static Component Add(Type type, Transform parent, string name)
	{
		bool ui = parent is RectTransform || (type.Namespace != null && type.Namespace.StartsWith("UnityEngine.UI"));
		GameObject go = Child(parent, name, ui);
		if (type == typeof(Button))
		{
			go.AddComponent<Image>();
		}
		return go.AddComponent(type);
	}

	/// <summary>A Text object with a starting text.</summary>
	public static Text Label(Transform parent, string name, string text = "")
	{
		Text t = Add<Text>(parent, name);
		t.text = text;
		return t;
	}

	/// <summary>A named button (Image + Button) whose onClick calls the action.</summary>
	public static Button Btn(Transform parent, string name, UnityAction onClick)
	{
		Button b = Add<Button>(parent, name);
		if (onClick != null)
		{
			b.onClick.AddListener(onClick);
		}
		return b;
	}

	/// <summary>Makes an existing object a button too.</summary>
	public static Button BtnOn(GameObject go, UnityAction onClick)
	{
		if (go.GetComponent<Image>() == null)
		{
			go.AddComponent<Image>();
		}
		Button b = go.AddComponent<Button>();
		if (onClick != null)
		{
			b.onClick.AddListener(onClick);
		}
		return b;
	}

	/// <summary>A component on a new data object under the Data root.</summary>
	public static T Data<T>(string name) where T : Component
	{
		return Add<T>(dataRoot, name);
	}

	/// <summary>A component on a new prefab object under the inactive Prefabs root.</summary>
	public static T Prefab<T>(string name) where T : Component
	{
		return Add<T>(prefabRoot, name);
	}

	/// <summary>
	/// A prefab creature (PlayerEntity, EnemyEntity, BossEntity, TowerEntity, Mascot, GameEvent):
	/// the entity and its Skeleton on one object, the body parts as children named after the
	/// Skeleton's fields.
	/// </summary>
	public static T Entity<T>(string name) where T : GameEntity
	{
		GameObject go = Child(prefabRoot, name);
		Skeleton skeleton = go.AddComponent<Skeleton>();
		Fill(skeleton);
		T entity = go.AddComponent<T>();
		entity.entityName = name;
		entity.skeleton = skeleton;
		entity.animator = go.AddComponent<Animator>();
		return entity;
	}

	/// <summary>A Skeleton (sprite rig) on its own object with its parts, for skins, cheats and icons.</summary>
	public static Skeleton MakeSkeleton(Transform parent, string name)
	{
		GameObject go = Child(parent == null ? prefabRoot : parent, name);
		Skeleton skeleton = go.AddComponent<Skeleton>();
		Fill(skeleton);
		return skeleton;
	}

	/// <summary>A background tile prefab with its frozen twin (shown while frozen).</summary>
	public static Background MakeBackground(string name)
	{
		Background background = Prefab<Background>(name);
		background.gameObject.AddComponent<SpriteRenderer>();
		Background frozen = Add<Background>(background.transform, "frozen");
		frozen.gameObject.AddComponent<SpriteRenderer>();
		background.frozenBackground = frozen;
		return background;
	}

	/// <summary>A cloud prefab.</summary>
	public static Cloud MakeCloud(string name)
	{
		Cloud cloud = Prefab<Cloud>(name);
		cloud.gameObject.AddComponent<SpriteRenderer>();
		return cloud;
	}

	public static Sprite Blank(string name)
	{
		return new Sprite(name);
	}

	static Texture2D[] Textures(string name, int count)
	{
		Texture2D[] textures = new Texture2D[count];
		for (int i = 0; i < count; i++)
		{
			textures[i] = new Texture2D(name + (i + 1));
		}
		return textures;
	}

	// ------------------------------------------------------------------ blank placeholders

	static readonly HashSet<Type> widgetTypes = new HashSet<Type>
	{
		typeof(Expandable), typeof(UICharacterIcon), typeof(ProgressBar), typeof(Skeleton),
	};

	static void FillAll(GameObject root)
	{
		List<Component> all = new List<Component>();
		Collect(root, all);
		foreach (Component c in all)
		{
			if (c is UIMaster master && master.mainPanel != null)
			{
				// A panel's widgets hide with its main panel.
				Fill(c, master.mainPanel);
			}
			else if (c is MonoBehaviour)
			{
				Fill(c);
			}
		}
	}

	static void Collect(GameObject go, List<Component> list)
	{
		list.AddRange(go.GetComponents<Component>());
		foreach (Transform child in go.transform)
		{
			Collect(child.gameObject, list);
		}
	}

	/// <summary>
	/// Fills every still-null engine-typed field (public or [SerializeField]) of the component
	/// with a blank named after the field: a child object holding that component for Text, Image,
	/// Button, Transform, SpriteRenderer, ParticleSystem, ..., a named blank asset for Sprite,
	/// Texture2D and AudioClip, and the widgets Expandable, UICharacterIcon, ProgressBar and
	/// Skeleton (filled in turn). Arrays of assets become empty arrays. Game-typed fields (data)
	/// are left alone.
	/// </summary>
	public static void Fill(Component c, Transform under = null)
	{
		if (under == null)
		{
			under = c.transform;
		}
		for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsLiteral)
				{
					continue;
				}
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
				{
					continue;
				}
				object value = f.GetValue(c);
				if (value is UnityEngine.Object uo)
				{
					if (uo != null)
					{
						continue;
					}
				}
				else if (value != null)
				{
					continue;
				}
				object made = Make(f.FieldType, f.Name, Holder(c, f, under) ?? under);
				if (made != null)
				{
					f.SetValue(c, made);
				}
			}
		}
	}

	/// <summary>
	/// Widgets the game shows and hides with a holder of the same component ("Class.holder: fields"):
	/// Fill makes the holder first (under the same parent) and puts these widgets inside it.
	/// </summary>
	static readonly string[] heldBy =
	{
		// NotificationUI.UpdatePanel: each mode fills these and turns on their panel.
		"NotificationUI.notificationGoldHolder: currentAmountText",
		"NotificationUI.offlineGoldPanel: offlineGold offlineGoldAmountText",
		"NotificationUI.swapArmiesPanel: swapArmiesText swapArmiesBonus swapArmiesIcon",
		"NotificationUI.unlockHeroPanel: unlockHeroName unlockHeroCost unlockHeroDesc unlockHeroClass unlockHeroIcon",
		"NotificationUI.generalPanel: generalText",
		"NotificationUI.membershipPanel: membershipMainText membershipDaysText membershipGemsText",
		"NotificationUI.questPanel: questText questReward questEnemyIcon",
		"NotificationUI.itemPanel: itemNameText itemDescText itemTypeText itemRarityText itemSprite",
		"NotificationUI.currencyPanel: currencyPanelText currencyPanelCost currencyGem currencyCoin currencyHeart currencySkull",
		"NotificationUI.rankPanel: rankText",
		// ResearchButton.UpdateButton: the running-research text, the speed-up price, the time row.
		"ResearchButton.researchTextHolder: researchText",
		"ResearchButton.speedPanel: researchSpeedCost",
		"ResearchButton.researchTimeHolder: researchTime researchTimeTitle",
		// BossKillUI.UpdatePanel: the unlocked-locations line and the three rewards.
		"BossKillUI.newLocationPanel: newLocationText",
		"BossKillUI.bossPointReward: bossPointText bossPointQuantityText skullRewardIcon heartRewardIcon",
		"BossKillUI.gemReward: gemText gemQuantityText gemRewardIcon",
		"BossKillUI.itemReward: itemText itemQuantityText itemRewardIcon",
		// UnlockCharacterUI.UpdatePanel: "... has been freed." shows only with the freed holder.
		"UnlockCharacterUI.unlockedHolder: characterDesc",
		// CheatButton.UpdateButton: the price hides once the cheat is bought.
		"CheatButton.cheatHolder: cheatCost",
	};

	static Dictionary<string, string> holders;

	/// <summary>The holder (made if still empty) the field's widget belongs in, or null.</summary>
	static Transform Holder(Component c, FieldInfo f, Transform under)
	{
		if (holders == null)
		{
			holders = new Dictionary<string, string>();
			foreach (string line in heldBy)
			{
				string[] parts = line.Split(':');
				string type = parts[0].Substring(0, parts[0].IndexOf('.'));
				string holder = parts[0].Substring(type.Length + 1);
				foreach (string field in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
				{
					holders[type + "." + field] = holder;
				}
			}
		}
		string name;
		if (!holders.TryGetValue(f.DeclaringType.Name + "." + f.Name, out name))
		{
			return null;
		}
		FieldInfo h = f.DeclaringType.GetField(name);
		object value = h.GetValue(c);
		if (value == null || (value is UnityEngine.Object uo && uo == null))
		{
			value = Make(h.FieldType, name, under);
			h.SetValue(c, value);
		}
		return value is GameObject go ? go.transform : ((Component)value).transform;
	}

	static object Make(Type type, string name, Transform under)
	{
		if (type == typeof(GameObject))
		{
			return Child(under, name);
		}
		if (type == typeof(Transform))
		{
			return Child(under, name).transform;
		}
		if (type == typeof(RectTransform))
		{
			return Child(under, name, true).transform;
		}
		if (type == typeof(Sprite))
		{
			return new Sprite(name);
		}
		if (type == typeof(Texture2D))
		{
			return new Texture2D(name);
		}
		if (type == typeof(AudioClip))
		{
			return new AudioClip(name);
		}
		if (type.IsArray)
		{
			Type e = type.GetElementType();
			if (e == typeof(Sprite) || e == typeof(Texture2D) || e == typeof(AudioClip) || e == typeof(Transform))
			{
				return Array.CreateInstance(e, 0);
			}
			return null;
		}
		if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
		{
			return null;
		}
		bool engine = type.Namespace != null && (type.Namespace.StartsWith("UnityEngine") || type.Namespace.StartsWith("FlipWebApps"));
		if (!engine && !widgetTypes.Contains(type))
		{
			return null;
		}
		if (type == typeof(Camera) || typeof(EventSystem).IsAssignableFrom(type))
		{
			return null;
		}
		Type concrete = type == typeof(Collider2D) ? typeof(BoxCollider2D) : type;
		Component made = Add(concrete, under, name);
		if (widgetTypes.Contains(type))
		{
			Fill(made);
		}
		return made;
	}
}
