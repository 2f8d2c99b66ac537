/*
 * Builds the game's assets and its Select and Game scenes in code, and is the only place where
 * their objects are wired together. Setup makes the factions, classes, block prefabs and the
 * player and berry prefabs under a persistent, inactive "Assets" root, then registers BuildSelect
 * and BuildGame with the engine, which runs one of them when SceneManager loads that name.
 * Components get their fields through Set, which writes public or private fields by name with
 * reflection. Setup must run before the first load, because both builders read the static fields
 * it fills. Inside it, crate must exist before BuildPlayer, and playerPrefab before the characters
 * that point at it.
 */
using System.Collections.Generic;
using System.Reflection;
using KinematicCharacterController.Examples;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's assets and its two scenes, built in code as Unity would load them: placeholder data and blank art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Round lengths of the arena.
    /// </summary>
    public const float BuildRoundTime = 5f, FortressRoundTime = 20f;

    private static GameObject assets, playerPrefab, berryPrefab, crate;
    private static Faction forest, meadow;
    private static PlayableCharacters playableCharacters;

    /// <summary>
    /// Creates the assets, prefabs under an inactive root, and registers the scenes "Select" and "Game".
    /// </summary>
    public static void Setup()
    {
        // NameToLayer gives -1 for an unknown name, so the Placeable layer is added only once even
        // if Setup runs again; the ground and the blocks are put on it.
        if (LayerMask.NameToLayer("Placeable") < 0)
            LayerMask.Names.Add("Placeable");
        // The root is inactive, so prefabs under it never count as live and get no Awake, Start or
        // Update. DontDestroyOnLoad keeps them through scene loads, which kill every object whose
        // root is not persistent.
        assets = new GameObject("Assets");
        assets.SetActive(false);
        Object.DontDestroyOnLoad(assets);

        forest = Asset<Faction>("Forest", ("factionName", "Forest"), ("color", new Color(0.2f, 0.6f, 0.2f)));
        meadow = Asset<Faction>("Meadow", ("factionName", "Meadow"), ("color", new Color(0.9f, 0.8f, 0.2f)));
        crate = Block("Crate");
        var tank = Asset<Class>("Tank", ("hitPoints", 2), ("throwForceMultiplier", 1f), ("walkSpeedMultiplier", 0.8f), ("specialBlock", Block("Wall")));
        var thrower = Asset<Class>("Thrower", ("hitPoints", 1), ("throwForceMultiplier", 1.5f), ("walkSpeedMultiplier", 1.2f), ("specialBlock", Block("Ramp")));
        playerPrefab = BuildPlayer();
        playableCharacters = Asset<PlayableCharacters>("PlayableCharacters", ("characters", new List<Character>
        {
            Character("Acorn", tank, forest), Character("Bramble", thrower, forest), null, Character("Clover", tank, meadow), Character("Daisy", thrower, meadow)
        }));
        berryPrefab = BuildBerry();

        Engine.RegisterScene("Select", BuildSelect);
        Engine.RegisterScene("Game", BuildGame);
    }

    /// <summary>
    /// Builders run while the engine is loading, so components added here are not woken until the
    /// builder returns. Fields set after AddComponent are therefore in place before Awake and
    /// Start.
    /// </summary>
    private static void BuildSelect()
    {
        Program.Say("scene Select loaded");
        Make("SessionConfiguration").AddComponent<SessionConfiguration>();
        Add<MusicManager>(Make("MusicManager"), ("fmodEvent", "event:/Music/Background"));
        var loader = Add<sceneLoader>(Make("SceneLoader"), ("nextScene", "Game"));
        var factionSelector = Make("FactionSelector").AddComponent<FactionSelector>();
        var selectors = new List<CharacterSelector>();
        // There are four players, ids 0 to 3. FactionSelector puts ids below half the selector
        // count (0 and 1) on the left with Forest, and 2 and 3 on the right with Meadow.
        for (var id = 0; id < 4; id++)
        {
            var panel = Make($"Player {id}");
            var readyMarker = Make("Ready", default, panel.transform);
            readyMarker.SetActive(false);
            selectors.Add(Add<CharacterSelector>(panel, ("playerID", id), ("playableCharacters", playableCharacters), ("selectionVisual", panel.AddComponent<Image>()),
                ("ButtonVisual", readyMarker), ("factionSelector", factionSelector)));
        }
        // This is set after the loop, so the selector list is complete when FactionSelector sizes
        // the session from its count.
        Set(factionSelector, ("leftFaction", forest), ("rightFaction", meadow), ("characterSelectors", selectors), ("sceneLoader", loader));
    }

    private static void BuildGame()
    {
        Program.Say("scene Game loaded");
        // The ground box is 20 by 1 by 20, centred at y -0.5, so its top face is at y 0. Its
        // "Ground" tag is what the berry's VFXTrigger looks for.
        var ground = Make("Ground", new Vector3(0f, -0.5f, 0f), null, "Ground");
        ground.layer = LayerMask.NameToLayer("Placeable");
        Add<BoxCollider>(ground, ("size", new Vector3(20f, 1f, 20f)));
        Add<VFXTrigger>(ground, ("vfxTag", "Berry"), ("vfx", ground.AddComponent<ParticleSystem>()));
        Add<Tex_scrolling>(Make("Background", new Vector3(0f, 5f, 12f))).gameObject.AddComponent<Renderer>();

        var rain = Add<BerryRain>(Make("BerryRain", new Vector3(0f, 6f, 0f)), ("spawnRange", new Vector3(4f, 1f, 4f)), ("berryPrefab", berryPrefab));
        var gameManager = Add<GameManager>(Make("GameManager"), ("buildRoundTime", BuildRoundTime), ("fortressRoundTime", FortressRoundTime), ("berryRain", rain));
        ((UnityEvent<GameState>)Field(gameManager, "onGameStateChanged").GetValue(gameManager)).AddListener(state => Program.Say($"state {state}"));
        // Each berry box is 0.3 high, so at y 0.15 its bottom is at 0, level with the ground's
        // top. Overlap uses strict comparisons (0 < 0 fails), so these berries do not touch the
        // ground. Zeroing the velocity cancels the prefab's fall, so they lie still to be picked
        // up.
        foreach (var (x, z) in new[] { (-1f, -3f), (-3f, -3f), (1f, -3f), (3f, -3f), (1f, 3f) })
            Object.Instantiate(berryPrefab, new Vector3(x, 0.15f, z), Quaternion.identity).GetComponent<Rigidbody>().velocity = Vector3.zero;

        var hud = Make("HUD");
        var texts = new Text[4];
        for (var id = 0; id < 4; id++)
            texts[id] = Make($"Hit points {id}", default, hud.transform).AddComponent<Text>();
        var canvasManager = Add<CanvasManager>(hud, ("healthpointTexts", texts));
        for (var id = 0; id < 4; id++)
        {
            // Even ids get x -2 and odd ids x 2. Ids 0 and 1 stand at z -4 facing +z, and ids 2
            // and 3 at z 4, turned 180 degrees to face them. For example, id 3 gives (2, 1, 4).
            var spawnPoint = Make($"Spawn {id}", new Vector3(id % 2 == 0 ? -2f : 2f, 1f, id < 2 ? -4f : 4f));
            spawnPoint.transform.rotation = Quaternion.Euler(new Vector3(0f, id < 2 ? 0f : 180f, 0f));
            Add<SpawnCharacter>(spawnPoint, ("playerId", id), ("canvasManager", canvasManager));
        }

        var canvas = Make("GameOverCanvas");
        var panel = Make("GameOverPanel", default, canvas.transform);
        // The panel starts hidden with alpha 0. Program reports the game over screen only once a
        // CanvasGroup's alpha reaches exactly 1.
        panel.SetActive(false);
        Add<CanvasGroup>(panel, ("alpha", 0f));
        var restartButton = Make("Restart", default, panel.transform).AddComponent<Button>();
        // Restart loads Select through a sceneLoader of its own, leaving the scene loader of the
        // select screen untouched.
        restartButton.onClick.AddListener(Add<sceneLoader>(Make("RestartLoader"), ("nextScene", "Select")).LoadNextScene);
        Add<GameOverScreen>(canvas, ("factions", new List<Faction> { forest, meadow }), ("factionBackgrounds", new[] { Sprite("Forest Background"), Sprite("Meadow Background") }),
            ("leftTeamWinSprite", Sprite("Left Team Wins")), ("rightTeamWinSprite", Sprite("Right Team Wins")),
            ("leftFactionBackground", Make("Left Background", default, panel.transform).AddComponent<Image>()),
            ("rightFactionBackground", Make("Right Background", default, panel.transform).AddComponent<Image>()),
            ("winScreenImage", Make("Winner", default, panel.transform).AddComponent<Image>()), ("restartButton", restartButton), ("gameOverPanel", panel));
    }

    /// <summary>
    /// The character prefab: body, camera holder, hidden building preview, movement, player logic and building.
    /// </summary>
    private static GameObject BuildPlayer()
    {
        // The "Player" tag is what the berry's hit sound checks on collision.
        var player = Make("Player", default, assets.transform, "Player");
        var cameraHolder = Make("Camera", new Vector3(0f, 0.5f, 0f), player.transform);
        var camera = cameraHolder.AddComponent<Camera>();
        // ExamplePlayer moves the holder to followOffset in front of the character each
        // LateUpdate, pitched down by 9 degrees.
        var characterCamera = Add<CharacterCamera>(cameraHolder, ("Camera", camera), ("followOffset", new Vector3(0f, 0.5f, 0f)), ("pitch", 9f));
        var preview = Make("Preview", default, player.transform);
        preview.SetActive(false);
        preview.AddComponent<MeshFilter>();
        // The body box is 1 by 2 by 1, so a player spawned at y 1 spans y 0.5 to 1.5.
        Add<BoxCollider>(player, ("size", new Vector3(1f, 2f, 1f)));
        var controller = player.AddComponent<ExampleCharacterController>();
        Add<ExamplePlayer>(player, ("Character", controller), ("CharacterCamera", characterCamera));
        Add<PlayerLogic>(player, ("playerCamera", camera));
        Add<BuildingController>(player, ("buildingPreview", preview.AddComponent<BuildingPreview>()), ("primaryBuildingBlock", crate));
        return player;
    }

    /// <summary>
    /// The berry prefab, falling as the rain drops it; a splash effect on the ground and sounds on destroy and on a player.
    /// </summary>
    private static GameObject BuildBerry()
    {
        // Splash is a root of its own, not a child of the berry. A berry clone's vfx therefore
        // still points at this one asset ParticleSystem, since cloning remaps only references
        // inside the cloned hierarchy.
        var splash = Make("Splash", default, assets.transform);
        Add<DestroyAfterTime>(splash, ("destroyAfterTime", 1f));
        var berry = Make("Berry", default, assets.transform, "Berry");
        Add<BoxCollider>(berry, ("size", new Vector3(0.3f, 0.3f, 0.3f)));
        // The engine has no gravity, so this velocity is the whole fall: 3 units a second, or 0.1
        // per 1/30 s frame.
        Add<Rigidbody>(berry, ("velocity", new Vector3(0f, -3f, 0f)));
        var sound = Add<PlaySFX>(berry, ("playEvent", "event:/SFX/Splat"));
        Add<PlaySFX>(berry, ("playOnCollisionEnter", true), ("tag", "Player"), ("playEvent", "event:/SFX/Hit"));
        var controller = berry.AddComponent<BerryController>();
        ((UnityEvent)Field(controller, "onDestroy").GetValue(controller)).AddListener(sound.PlaySound);
        Add<VFXTrigger>(berry, ("vfxTag", "Ground"), ("berryCheck", true), ("vfx", splash.AddComponent<ParticleSystem>()));
        return berry;
    }

    private static GameObject Block(string name)
    {
        var block = Make(name, default, assets.transform, "Block");
        // Being on the Placeable layer lets raycasts masked to that layer hit placed blocks as
        // well as the ground.
        block.layer = LayerMask.NameToLayer("Placeable");
        Add<MeshFilter>(block, ("sharedMesh", new Mesh { name = name }));
        block.AddComponent<BoxCollider>();
        // playOnEnable plays the build sound whenever a placed copy is enabled.
        Add<PlaySFX>(block, ("playOnEnable", true), ("playEvent", "event:/SFX/Build"));
        return block;
    }

    private static Character Character(string name, Class characterClass, Faction faction) =>
        Asset<Character>(name, ("characterClass", characterClass), ("faction", faction), ("characterPrefab", playerPrefab), ("characterAvatar", Sprite(name)));

    private static Sprite Sprite(string name) => new Sprite { name = name };

    /// <summary>
    /// The tag is set before the parent, and the parent before the position, which is stored as a
    /// world position.
    /// </summary>
    private static GameObject Make(string name, Vector3 position = default, Transform parent = null, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent;
        gameObject.transform.position = position;
        return gameObject;
    }

    private static T Asset<T>(string name, params (string, object)[] fields) where T : ScriptableObject, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return Set(asset, fields);
    }

    private static T Add<T>(GameObject gameObject, params (string, object)[] fields) where T : Component, new() => Set(gameObject.AddComponent<T>(), fields);

    /// <summary>
    /// Sets serialized fields by name, as the inspector does.
    /// </summary>
    private static T Set<T>(T target, params (string name, object value)[] fields)
    {
        // GetField gives null for a name the type lacks, so a misspelt name throws a
        // NullReferenceException here. A value of the wrong type makes SetValue throw an
        // ArgumentException.
        foreach (var (name, value) in fields)
            Field(target, name).SetValue(target, value);
        return target;
    }

    /// <summary>
    /// The lookup finds public and private fields declared on the runtime type, and public or
    /// protected ones it inherits. Private fields of base classes are not found.
    /// </summary>
    private static FieldInfo Field(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
}
