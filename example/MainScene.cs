// The start's `classic-main` scene, built in code as Unity would load it: the GameManager and its
// settings assets, the game camera, the player's car, a small town (eight buildings on a road grid,
// walls, gas-can spawners, knock-down props, a slow zone and grass), the effects, the target glow,
// the skid marks, the skins and the UI (UiBuilder), wired as an inspector would.
//
// The town (world units; the car starts at the origin heading +x along the middle road):
//   buildings 6x6 centred at x = -15, -5, 5, 15 and y = -5, 5; roads 4 wide between them
//   (x = -20, -10, 0, 10, 20 and y = -10, 0, 10); outer walls at x = +-23 and y = +-13.
//   Along the start road: grass at x = 4, a traffic cone at x = 11, a slow zone at x = 17, the wall at x = 22.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Tags = Constants.Tags;

public static class MainScene
{
	/// <summary>
	/// Program.Main names layer 8 "Obstacle" before any scene loads. Walls and building sides go on
	/// it, and the player's obstacle mask is looked up by that name.
	/// </summary>
	public const int ObstacleLayer = 8;
	public const string ObstacleLayerName = "Obstacle";
	public const string BuildingShader = Constants.Shaders.Crazy.TilingSpriteAtlas.Unlit.Name;

	static Material buildingMaterial;
	/// <summary>
	/// Made on first use and shared by every building's model renderer. Program.Show recognises
	/// building renderers by this shader when it prints their flash and swell.
	/// </summary>
	static Material BuildingMaterial
	{
		get
		{
			if (buildingMaterial == null)
				buildingMaterial = Assets.Material("Building Atlas", BuildingShader);
			return buildingMaterial;
		}
	}

	/// <summary>
	/// Each call creates a fresh set of objects. The steps run in dependency order: skid marks come
	/// before the player because every wheel takes them, and the player and its plate anchor come
	/// before ui.Connect, which takes both.
	/// </summary>
	public static void Build()
	{
		// The GameManager comes first, so it is awake before the UI objects that read it on enable.
		var gameManagerObject = new GameObject("Game Manager");
		var gameManager = gameManagerObject.AddComponent<GameManager>();

		var ui = UiBuilder.Build();
		// Sizes the root canvases that exist at this point, which are the UI's, to the 1080x1920
		// screen.
		Program.SizeRootCanvases();

		// Cameras: the game camera renders the town into the game texture that the UI shows; the RT
		// camera looks at the canvas that holds it.
		var cameraObject = new GameObject("Game Camera");
		cameraObject.transform.position = new Vector3(0f, 0f, -10f);
		var camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		// The camera sits ten units in front of the town plane, and orthographic size 8 shows 16
		// world units vertically.
		camera.orthographicSize = 8f;
		var cameraController = cameraObject.AddComponent<CameraController>();
		// The game camera draws into the UI's game texture instead of the screen, and
		// CameraController is given the same texture.
		cameraController.RenderTarget = ui.GameTexture;
		camera.targetTexture = ui.GameTexture;

		var rtCameraObject = new GameObject("RT Camera");
		rtCameraObject.transform.position = new Vector3(0f, 0f, -10f);
		var rtCamera = rtCameraObject.AddComponent<Camera>();
		rtCamera.orthographic = true;
		// Half the 1920-unit screen height, i.e. 960, so the RT camera frames exactly the height
		// the root canvases were sized to.
		rtCamera.orthographicSize = Program.ScreenSize.y / 2f;

		var skidmarks = BuildSkidmarks();
		Transform plateAnchor;
		var player = BuildPlayer(gameManager, skidmarks, out plateAnchor);
		// The game camera's controller follows the player's transform.
		cameraController.Target = player.transform;

		var effects = BuildEffects(gameManager);
		var world = BuildWorld();
		BuildTargetGlow();
		BuildSkins();

		ui.Connect(gameManager, player, plateAnchor, cameraObject.transform);

		// The GameManager's own references and settings.
		gameManager.GameCamera = cameraController;
		gameManager.RTCamera = rtCamera;
		gameManager.Player = player;
		gameManager.World = world;

		// Reading Settings also creates the main mixer if this is its first use.
		gameManager.AudioSettings = AudioAssets.Settings;
		gameManager.GearShift = AudioAssets.GearShift;
		gameManager.MainLoop = AudioAssets.MainLoop;
		gameManager.IntroRiser = AudioAssets.IntroRiser;
		gameManager.MusicSpeedMax = 1.2f;
		gameManager.MusicSpeedTimeMax = 5f;
		gameManager.MusicSpeedTimeMin = 0f;

		gameManager.OuttaGasStartTime = 2f;
		gameManager.FumesActiveTime = 2f;
		gameManager.FumesLength = 3f;
		gameManager.FumesSpeedModifier = 0.3f;
		gameManager.FumesLerpInTime = 0.5f;
		gameManager.FumesVignette = 0.372f;
		gameManager.VignetteSpeedMod = 1.5f;
		gameManager.FumesMinDist = 8f;

		gameManager.DDA = BuildDifficulty();
		gameManager.InfiniteFirstGas = false;

		// A fresh profile with its vignette intensity at 0.2. The vignette settings are read as a
		// copy, edited, then written back; editing the copy alone would leave the profile
		// unchanged.
		gameManager.PPP = ScriptableObject.CreateInstance<PostProcessingProfile>();
		gameManager.PPP.name = "Post Processing Profile";
		var vignette = gameManager.PPP.vignette.settings;
		vignette.intensity = 0.2f;
		gameManager.PPP.vignette.settings = vignette;

		gameManager.RestartEnabled = true;
		gameManager.RestartDelay = 1f;
		gameManager.ResetPlayerPosOnRestart = false;
		gameManager.CollisionHitFrameTime = 0.05f;
		gameManager.DeliverHitFrameTime = 0.1f;

		gameManager.DimLightness = 0.35f;
		gameManager.NormalLightness = 1f;
		gameManager.DimTransitionLength = 0.25f;

		gameManager.TipSettings = BuildTips();
		gameManager.TipEffectSettings = ScriptableObject.CreateInstance<TipEffectSettings>();
		gameManager.TipEffectSettings.name = "Tip Effect Settings";
		gameManager.TipEffectSettings.SoundEffect = AudioAssets.Tip;

		effects.GameManager = gameManager;
	}

	#region settings assets
	static DynamicDifficultySettings BuildDifficulty()
	{
		var dda = ScriptableObject.CreateInstance<DynamicDifficultySettings>();
		dda.name = "DDA Settings";
		// Three levels ordered by rising MinPlates (0, 3, 8). Each later level has a shorter
		// round, a higher speed and longer delivery and pickup distances. The last level does not
		// set the four Interpolate flags.
		dda.Levels = new[]
		{
			new DynamicDifficultyLevel
			{
				MinPlates = 0, RoundTime = 20f, Speed = 8f, DeliveryDist = 22f, PickupDist = 16f,
				InterpolateRoundTime = true, InterpolateSpeed = true, InterpolateDeliveryDist = true, InterpolatePickupDist = true,
			},
			new DynamicDifficultyLevel
			{
				MinPlates = 3, RoundTime = 15f, Speed = 9f, DeliveryDist = 28f, PickupDist = 22f,
				InterpolateRoundTime = true, InterpolateSpeed = true, InterpolateDeliveryDist = true, InterpolatePickupDist = true,
			},
			new DynamicDifficultyLevel
			{
				MinPlates = 8, RoundTime = 12f, Speed = 10f, DeliveryDist = 34f, PickupDist = 28f,
			},
		};
		return dda;
	}

	static TipsSettings BuildTips()
	{
		var tips = ScriptableObject.CreateInstance<TipsSettings>();
		tips.name = "Tips Settings";
		// Reward levels ordered by rising TimeRemaining, each with a larger TipReward: 0.25 gives
		// 2, 0.5 gives 5, 0.75 gives 10.
		tips.RewardLevels = new[]
		{
			new TipRewardLevel { TimeRemaining = 0.25f, TipReward = 2 },
			new TipRewardLevel { TimeRemaining = 0.5f, TipReward = 5 },
			new TipRewardLevel { TimeRemaining = 0.75f, TipReward = 10 },
		};
		return tips;
	}
	#endregion

	#region player
	static Player BuildPlayer(GameManager gameManager, Skidmarks skidmarks, out Transform plateAnchor)
	{
		var go = new GameObject("Player");
		// Tagged Player and placed at the origin, on the middle road.
		go.tag = Tags.Player;
		go.transform.position = Vector3.zero;

		var body = go.AddComponent<Rigidbody2D>();
		go.AddComponent<AudioSource>();
		var collider = go.AddComponent<BoxCollider2D>();
		// The collider is 1 unit along the car's x and 0.5 across. All four wheels, at ±0.3 and
		// ±0.22, fall inside it.
		collider.size = new Vector2(1f, 0.5f);

		var carSprite = Child(go, "Car Outline").AddComponent<SpriteRenderer>();
		carSprite.sprite = Assets.Sprite("Car Outline");
		var carTint = Child(go, "Car Body").AddComponent<SpriteRenderer>();
		carTint.sprite = Assets.Sprite("Car Body");
		// This body tint equals the Classic skin's CarTint in BuildSkins.
		carTint.color = new Color(0.9f, 0.2f, 0.2f);

		var extras = Child(go, "Extras").transform;
		plateAnchor = Child(go, "Plate Anchor").transform;
		// 0.8 units above the car's centre in the car's own space. The anchor is handed to the UI
		// through ui.Connect.
		plateAnchor.localPosition = new Vector3(0f, 0.8f, 0f);

		var player = go.AddComponent<Player>();
		player.CarSprite = carSprite;
		player.CarTintableSprite = carTint;
		player.SkinExtrasParent = extras;
		// An empty array rather than null.
		player.TintableUIElements = new Image[0];

		// Movement: the level speed (DDA) times Speed; about 8 units a second, reached in under a second.
		player.Speed = 1f;
		player.SpeedModifier = 1f;
		player.Acceleration = 12f;
		player.RotationSpeed = 200f;
		player.MaxRotationSpeed = 220f;
		player.RotSpeedInfluence = 0.1f;
		player.RotationAcceleration = 900f;
		player.RotationDampening = 10f;
		player.SlowSpeedModifier = 1f;

		player.VibrationIntensity = 0.5f;
		player.VibrationDuration = 0.25f;
		// Resolves through the layer name set in Program.Main; for layer 8 the mask is 1 << 8 =
		// 256.
		player.ObstacleLayers = LayerMask.GetMask(ObstacleLayerName);
		player.CollisionRaycastDistance = 3f;
		player.RepeatCollisionAngleMax = 10f;
		player.RepeatCollisionDampeningMax = 0.9f;
		player.RepeatCollisionTimeMax = 0.3f;

		player.AxisAlignedRotationSpeedModifier = 0.6f;
		player.AARSMin = 0.95f;
		player.CollisionRotationOffset = -0.3f;

		player.PickupSound = AudioAssets.Pickup;
		player.DeliverySound = AudioAssets.Delivery;
		player.CollisionSounds = AudioAssets.Collisions;
		player.ScreechClip = AudioAssets.Screech;
		player.HornClip = AudioAssets.Horn;

		var engine = go.AddComponent<EngineSFX>();
		engine.GameManager = gameManager;
		engine.PlayerBody = body;
		engine.EngineClip = AudioAssets.Engine;
		engine.Delay = 0.12f;
		engine.MinPitch = 0.8f;
		engine.MaxPitch = 1.6f;
		engine.MinSpeed = 0f;
		engine.MaxSpeed = 10f;
		engine.OuttaGasDropoff = 1.5f;
		engine.OuttaGasEngineCutoff = 0.2f;

		// One wheel per corner: front at x +0.3, left at y +0.22. Each wheel gets the one shared
		// Skidmarks.
		BuildWheel(go, "Wheel Front Left", new Vector2(0.3f, 0.22f), skidmarks);
		BuildWheel(go, "Wheel Front Right", new Vector2(0.3f, -0.22f), skidmarks);
		BuildWheel(go, "Wheel Back Left", new Vector2(-0.3f, 0.22f), skidmarks);
		BuildWheel(go, "Wheel Back Right", new Vector2(-0.3f, -0.22f), skidmarks);

		return player;
	}

	static void BuildWheel(GameObject car, string name, Vector2 position, Skidmarks skidmarks)
	{
		var wheel = Child(car, name);
		wheel.transform.localPosition = position;
		var particles = wheel.AddComponent<ParticleSystem>();
		var main = particles.main;
		main.loop = true;
		// Each wheel has its own 0.15 by 0.1 trigger, alongside a looping particle system, a trail
		// renderer and a controller.
		var trigger = wheel.AddComponent<BoxCollider2D>();
		trigger.size = new Vector2(0.15f, 0.1f);
		trigger.isTrigger = true;
		wheel.AddComponent<WheelTrailRenderer>();
		var controller = wheel.AddComponent<PlayerWheelController>();
		controller.Skidmarks = skidmarks;
		controller.FirstMarkOffset = 3f;
	}

	static Skidmarks BuildSkidmarks()
	{
		var go = new GameObject("Skidmarks");
		// z = 0.5 places the marks between the ground at z = 1 and the camera at z = -10.
		go.transform.position = new Vector3(0f, 0f, 0.5f);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		var skidmarks = go.AddComponent<Skidmarks>();
		// Set by reflection because the field is not public. Inspector.Set throws
		// MissingFieldException if Skidmarks has no field of this name. Program.Show counts laid
		// quads through the MeshFilter added above.
		Inspector.Set(skidmarks, "skidmarksMaterial", Assets.Material("Skidmarks"));
		skidmarks.SectionLifetime = 3f;
		skidmarks.SectionShrinkTime = 1f;
		return skidmarks;
	}
	#endregion

	#region world
	static World BuildWorld()
	{
		var go = new GameObject("World");
		var world = go.AddComponent<World>();

		// Ground under everything.
		var ground = Child(go, "Ground");
		ground.transform.position = new Vector3(0f, 0f, 1f);
		// Scaled to 46 by 26 so the ground reaches the walls' centre lines at x = ±23 and y = ±13.
		ground.transform.localScale = new Vector3(46f, 26f, 1f);
		ground.AddComponent<SpriteRenderer>().sprite = Assets.Sprite("Road");

		// Buildings on the road grid.
		var buildings = new List<Building>();
		// The nested loops make Building 1 to 4 at y = -5, west to east, then Building 5 to 8 at y
		// = 5. Each 6x6 block leaves a 4-unit road; for example, blocks at -15 and -5 end at -12
		// and -8, leaving a road centred on -10.
		float[] xs = { -15f, -5f, 5f, 15f };
		float[] ys = { -5f, 5f };
		int n = 0;
		foreach (float y in ys)
			foreach (float x in xs)
				buildings.Add(BuildBuilding(go, "Building " + (++n), new Vector2(x, y)));
		world.Buildings = buildings.ToArray();
		world.AnimScaleAmount = new Vector3(0.1f, 0.1f, 0.1f);
		world.AnimFlashAmount = 0.5f;
		world.AnimSpeed = 1f;

		// Outer walls.
		BuildWall(go, "Wall North", new Vector2(0f, 13f), new Vector2(48f, 2f));
		// Walls are 2 thick. The 48-long ones run from -24 to 24 and the 28-long ones from -14 to
		// 14, so the corners overlap with no gap, and the inner faces sit at x = ±22 and y = ±12.
		BuildWall(go, "Wall South", new Vector2(0f, -13f), new Vector2(48f, 2f));
		BuildWall(go, "Wall West", new Vector2(-23f, 0f), new Vector2(2f, 28f));
		BuildWall(go, "Wall East", new Vector2(23f, 0f), new Vector2(2f, 28f));

		// Gas cans: four spawners on the roads, sharing one prefab.
		var gasCan = BuildGasCanPrefab();
		// All four spawners share the one prefab object made under the inactive prefab root. Each
		// spawner position lies on a road centre line.
		var spawners = new List<CollectibleSpawner>();
		Vector2[] spawnerPositions = { new Vector2(-10f, 0f), new Vector2(0f, 10f), new Vector2(10f, -10f), new Vector2(20f, 10f) };
		for (int i = 0; i < spawnerPositions.Length; i++)
		{
			var s = Child(go, "Gas Spawner " + (i + 1));
			s.transform.position = spawnerPositions[i];
			var spawner = s.AddComponent<CollectibleSpawner>();
			spawner.CollectiblePrefabs = new Collectible[] { gasCan };
			spawners.Add(spawner);
		}
		world.CollectibleSpawners = spawners.ToArray();
		world.MinSpawnedCollectibles = 2;
		world.MinDistBetweenCollectibles = 12f;

		// Knock-down props.
		world.Destructibles = new[]
		{
			new DestructibleData(BuildProp(go, "Traffic Cone", new Vector2(11f, 0f)).transform),
			new DestructibleData(BuildProp(go, "Mailbox", new Vector2(0f, -10f)).transform),
		};
		// Every prop hit is set to play PropHit with the Dust effect type, which BuildEffects
		// gives a pool of three.
		world.DestructibleHitSoundEffect = AudioAssets.PropHit;
		world.DestructibleHitEffect = EffectType.Dust;
		var dustSettings = ScriptableObject.CreateInstance<ParticleEffectSettings>();
		dustSettings.name = "Dust Settings";
		world.DestructibleHitEffectSettings = dustSettings;
		world.DestructibleScreenShakeParams = new ScreenshakeParams(0.15f, 0.2f, 1f);
		world.AnimSpeed = 1f;
		world.DestructibleSpeedModifier = 0.6f;
		world.DestructibleSlideStartVeloMin = 8f;
		world.DestructibleSlideStartVeloMax = 10f;
		world.DestructibleSlideDecel = 25f;
		world.DestructibleRotSpeedMin = 60f;
		world.DestructibleRotSpeedMax = 80f;
		world.DestructibleRotDecel = 80f;
		world.DestructibleBlinkLength = 0.28f;
		world.DestructibleBlinkDuration = 3f;
		world.DestructibleRespawnDelay = 1f;
		world.DestructibleMinRespawnDist = 10f;

		// A slow zone and a patch of grass on the start road.
		var slow = Child(go, "Slow Zone");
		// The 2x4 trigger centred at x = 17 covers x 16 to 18 and y -2 to 2, the full width of the
		// start road between the two building rows.
		slow.transform.position = new Vector3(17f, 0f, 0.5f);
		var slowCollider = slow.AddComponent<BoxCollider2D>();
		slowCollider.size = new Vector2(2f, 4f);
		slowCollider.isTrigger = true;
		slow.AddComponent<SlowZone>().SpeedModifier = 0.5f;
		slow.AddComponent<SpriteRenderer>().sprite = Assets.Sprite("Slow Zone");

		var grass = Child(go, "Grass");
		// Grass has no component of its own; only its tag and trigger mark it. It covers the same
		// 2x4 strip of road, at x = 4.
		grass.tag = Tags.Grass;
		grass.transform.position = new Vector3(4f, 0f, 0.5f);
		var grassCollider = grass.AddComponent<BoxCollider2D>();
		grassCollider.size = new Vector2(2f, 4f);
		grassCollider.isTrigger = true;
		grass.AddComponent<SpriteRenderer>().sprite = Assets.Sprite("Grass");

		return world;
	}

	static Building BuildBuilding(GameObject world, string name, Vector2 position)
	{
		var go = Child(world, name);
		go.tag = Tags.Building;
		go.transform.position = position;

		var model = Child(go, name + " Model");
		// An empty mesh scaled 6 times, matching the 6x6 wall collider.
		model.transform.localScale = new Vector3(6f, 6f, 6f);
		var mesh = new Mesh();
		mesh.name = "Building";
		model.AddComponent<MeshFilter>().sharedMesh = mesh;
		var renderer = model.AddComponent<MeshRenderer>();
		renderer.sharedMaterials = new[] { BuildingMaterial };

		var walls = Child(go, name + " Walls");
		walls.tag = Tags.Obstacle;
		// The walls child, not the building root, carries the Obstacle tag and layer, so the
		// player's obstacle mask is what finds the building sides.
		walls.layer = ObstacleLayer;
		walls.AddComponent<BoxCollider2D>().size = new Vector2(6f, 6f);

		// The drop-off zone reaches half a unit into the roads around the building.
		var zone = Child(go, "Target Zone");
		zone.tag = Tags.TargetZone;
		zone.AddComponent<BoxCollider2D>().size = new Vector2(7f, 7f);
		zone.AddComponent<SpriteRenderer>().sprite = Assets.Sprite("Target Zone");

		// World.Buildings holds each building as its root transform paired with its target zone.
		return new Building(go.transform, zone.transform);
	}

	static void BuildWall(GameObject world, string name, Vector2 position, Vector2 size)
	{
		var go = Child(world, name);
		go.tag = Tags.Obstacle;
		go.layer = ObstacleLayer;
		go.transform.position = position;
		go.AddComponent<BoxCollider2D>().size = size;
	}

	static GasCollectible BuildGasCanPrefab()
	{
		// The can is built under the inactive prefab root, so the object itself never wakes. The
		// spawners hold the returned GasCollectible.
		var go = Assets.Prefab("Gas Can");
		var collider = go.AddComponent<CircleCollider2D>();
		collider.radius = 0.6f;
		collider.isTrigger = true;
		go.AddComponent<SpriteRenderer>().sprite = Assets.Sprite("Gas Can");
		var gas = go.AddComponent<GasCollectible>();
		gas.CollectedSound = AudioAssets.GasPickup;
		return gas;
	}

	static GameObject BuildProp(GameObject world, string name, Vector2 position)
	{
		var go = Child(world, name);
		go.tag = Tags.Destructable;
		go.transform.position = position;
		var collider = go.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(0.6f, 0.6f);
		collider.isTrigger = true;
		// Two empty meshes. The one named after the object goes on the filter first. Program.Show
		// prints a mesh name only when it differs from the object's, so only the " Knocked" mesh,
		// once on the filter, appears by name.
		var before = new Mesh();
		before.name = name;
		var after = new Mesh();
		after.name = name + " Knocked";
		go.AddComponent<MeshFilter>().sharedMesh = before;
		// Each prop gets its own material, named after it, on the default sprite shader.
		go.AddComponent<MeshRenderer>().sharedMaterial = Assets.Material(name);
		var swap = go.AddComponent<SwapModels>();
		swap.BeforeHit = before;
		swap.AfterHit = after;
		swap.SoundEffect = AudioAssets.PropSwap;
		return go;
	}
	#endregion

	#region effects, glow, skins
	static EffectManager BuildEffects(GameManager gameManager)
	{
		var go = new GameObject("Effect Manager");
		var manager = go.AddComponent<EffectManager>();
		manager.GameManager = gameManager;

		// Tip: a "+ N" text over the drop-off.
		var tip = Assets.Prefab("Tip Effect");
		var tipText = Child(tip, "Tip Text");
		// The RectTransform is added before the Text because UI graphics need one.
		tipText.AddComponent<RectTransform>();
		var text = tipText.AddComponent<Text>();
		text.font = Assets.Font;
		text.fontSize = 48;
		text.alignment = TextAnchor.MiddleCenter;
		var tipEffect = tip.AddComponent<TipEffect>();
		tipEffect.Text = text;
		tipEffect.Duration = 1f;

		// Gas: a short flash where the can was.
		var gas = Assets.Prefab("Gas Effect");
		gas.AddComponent<SpriteRenderer>().sprite = Assets.Sprite("Gas Effect");
		var gasEffect = gas.AddComponent<GasCollectibleEffect>();
		gasEffect.Duration = 0.6f;

		// Dust: a particle burst.
		var dust = Assets.Prefab("Dust Effect");
		var particles = dust.AddComponent<ParticleSystem>();
		var main = particles.main;
		main.duration = 0.5f;
		main.loop = false;
		var dustEffect = dust.AddComponent<ParticleEffect>();
		dustEffect.ParticleSystem = particles;
		dustEffect.OverrideZ = true;

		// Pools hold three tips, two gas flashes and three dust bursts.
		manager.Effects = new[]
		{
			new EffectDefinition { Type = EffectType.Tip, PoolSize = 3, EffectPrefab = tipEffect },
			new EffectDefinition { Type = EffectType.GasCollectible, PoolSize = 2, EffectPrefab = gasEffect },
			new EffectDefinition { Type = EffectType.Dust, PoolSize = 3, EffectPrefab = dustEffect },
		};
		return manager;
	}

	static TargetGlowController BuildTargetGlow()
	{
		var go = new GameObject("Target Glow");
		// z = -0.1 sets the glow just in front of the buildings and zones, which lie at z = 0.
		go.transform.position = new Vector3(0f, 0f, -0.1f);
		foreach (var name in new[] { "Glow Outer", "Glow Inner" })
		{
			var line = Child(go, name).AddComponent<LineRenderer>();
			line.sharedMaterial = Assets.Material(name);
			line.loop = true;
			// The outer ring is twice the inner's width: 0.3 against 0.15.
			line.widthMultiplier = name == "Glow Outer" ? 0.3f : 0.15f;
		}
		return go.AddComponent<TargetGlowController>();
	}

	static SkinManager BuildSkins()
	{
		var listing = ScriptableObject.CreateInstance<SkinMenuListing>();
		listing.name = "Skin Menu Listing";
		// Three skins priced 0, 50 and 150. Only the free one has no extra. Each colour triple is,
		// in order, car tint, UI primary and UI secondary.
		listing.Skins = new[]
		{
			Skin("default", "Classic", 0, new Color(0.9f, 0.2f, 0.2f), new Color(0.85f, 0.25f, 0.2f), new Color(0.6f, 0.15f, 0.1f), null),
			Skin("taxi", "Taxi", 50, new Color(1f, 0.85f, 0.1f), new Color(1f, 0.8f, 0.1f), new Color(0.7f, 0.55f, 0.05f), "Taxi Sign"),
			Skin("police", "Police", 150, new Color(0.15f, 0.2f, 0.6f), new Color(0.2f, 0.3f, 0.8f), new Color(0.1f, 0.15f, 0.5f), "Lightbar"),
		};

		var go = new GameObject("Skin Manager");
		var manager = go.AddComponent<SkinManager>();
		manager.SkinsListing = listing;
		return manager;
	}

	static UnlockableSkin Skin(string uid, string name, int price, Color car, Color primary, Color secondary, string extra)
	{
		var skin = ScriptableObject.CreateInstance<UnlockableSkin>();
		skin.name = name;
		// Both the object name and the Name field take the display name, while the uid goes to
		// UID.
		skin.Name = name;
		skin.UID = uid;
		skin.Price = price;
		// Art is named from the display name, e.g. "Taxi Car Body". Program.Show prints a sprite's
		// name when it differs from its object's name, so these names tell each skin's art apart.
		skin.Thumbnail = Assets.Sprite(name + " Thumbnail");
		skin.CarTint = car;
		skin.UntintedCarSprite = Assets.Sprite(name + " Car Outline");
		skin.TintedCarSprite = Assets.Sprite(name + " Car Body");
		// The tintable border shares the UI primary colour.
		skin.BorderColor = primary;
		skin.TintableBorder = Assets.Sprite(name + " Dash Border");
		skin.DashBackground = Assets.Sprite(name + " Dash Background");
		skin.Wheel = Assets.Sprite(name + " Wheel");
		skin.GasNeedle = Assets.Sprite(name + " Gas Needle");
		skin.FuelTankBackground = Assets.Sprite(name + " Fuel Tank");
		skin.UIPrimaryColor = primary;
		skin.UISecondaryColor = secondary;
		skin.UITextColor = Constants.UI.DefaultTextColor;
		skin.UITextSecondary = Color.white;
		skin.TiledBackgroundMaterial = Assets.Material(name + " Background");

		if (extra == null)
		{
			// Without an extra, both lists are empty arrays rather than null.
			skin.CarExtras = new GameObject[0];
			skin.HUDExtras = new RectTransform[0];
		}
		else
		{
			var carExtra = Assets.Prefab(extra);
			carExtra.AddComponent<SpriteRenderer>().sprite = Assets.Sprite(extra);
			skin.CarExtras = new[] { carExtra };
			// Only "Lightbar" gets the flashing lights; "Taxi Sign" stays a plain sprite.
			if (extra == "Lightbar")
			{
				// The police lightbar's red and blue lights take turns.
				var flash = carExtra.AddComponent<LightbarFlash>();
				flash.redLight = Light(carExtra, "Red Light", 0.12f);
				flash.blueLight = Light(carExtra, "Blue Light", -0.12f);
				flash.flashPeriod = 0.25f;
			}

			// Every extra also gets a 120x60 HUD image, named with a " HUD" suffix and built under
			// the prefab root.
			var hudExtra = Assets.Prefab(extra + " HUD");
			var rect = hudExtra.AddComponent<RectTransform>();
			rect.sizeDelta = new Vector2(120f, 60f);
			hudExtra.AddComponent<Image>().sprite = Assets.Sprite(extra + " HUD");
			skin.HUDExtras = new[] { rect };
		}
		return skin;
	}

	static GameObject Light(GameObject lightbar, string name, float y)
	{
		var light = Child(lightbar, name);
		// Red sits at y +0.12 and blue at -0.12, at z -0.01 just in front of the lightbar sprite.
		light.transform.localPosition = new Vector3(0f, y, -0.01f);
		light.AddComponent<SpriteRenderer>().sprite = Assets.Sprite(name);
		return light;
	}
	#endregion

	/// <summary>
	/// Parents with worldPositionStays false, so the child starts at its parent's origin. Later
	/// writes to transform.position are world positions, which equal local ones under roots left at
	/// the origin, such as World.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}
}
