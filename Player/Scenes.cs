// The host's part that Unity's scene and prefab assets would play: builds the Menu and Map scenes in
// code, with the names, tags and fields that the scripts look up (../shared/scenes.md). Art is a
// blank placeholder made here; the terrain atlas has one solid colour for each eTileType.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every object is built under the names that the scripts and Program find with GameObject.Find, so
/// renaming one here makes those lookups come back empty.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program.Start calls this before loading the Menu. Menu and Map are handed over as delegates
    /// and are not run here.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("Menu", Menu);
        Host.RegisterScene("Map", Map);
        // The three enemy paths match the enemy prefab names. The wave test loads them with
        // Resources.Load and compares them with each wave entry's icon.
        foreach (string path in new[] { "Sprites/Core", "Enemy", "Enemy2", "Enemy3" })
        {
            // Each resource gets its own Blank sprite, so no two paths share a sprite or texture.
            Host.AddResource(path, Blank());
        }
    }

    private static void Menu()
    {
        // Map builds no _GameInfo of its own. GameMaster.Awake looks for this object by name to
        // read its Coins.
        new GameObject("_GameInfo").AddComponent<GameInfo>();
        // MenuBehaviour sits on UI/Menu, which "call Menu ..." targets. The tests treat this
        // object being gone as the sign that StartGame left the menu.
        MenuBehaviour menu = Child(new GameObject("UI"), "Menu").AddComponent<MenuBehaviour>();
        // The three screens go into MenuBehaviour's private fields by name. The tests then watch
        // their Canvas.enabled flags.
        Set(menu, "mainMenu", Screen(menu.gameObject, "MainMenu", "Main menu"));
        Set(menu, "gameSettings", Screen(menu.gameObject, "GameSettings", "Game settings"));
        Set(menu, "settings", Screen(menu.gameObject, "Settings", "Settings"));
    }

    // TileMap comes before Spawner, so the path and the spawner's place exist before its first enemy.
    private static void Map()
    {
        // The MainMenu tag is what Camera.main finds. At a tile size of 1, (10, -5) is the middle
        // of the 20 by 10 map, whose rows run down along negative y, and z -10 looks at the z = 0
        // plane.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(10, -5, -10);
        // The core prefab is given to GameMaster before the map exists. GenerateCore later copies
        // it onto the last waypoint.
        new GameObject("_GameMaster").AddComponent<GameMaster>().Core = Core();
        // Waypoints starts with no children. GenerateCore takes its last child, so the waypoints
        // have to be added under it before the core is made.
        new GameObject("Waypoints");

        GameObject tileMap = new GameObject("TileMap");
        TileMapGraphics graphics = tileMap.AddComponent<TileMapGraphics>();
        // From 20 by 10 the mesh test expects 21 by 11 vertices and 20 * 10 * 6 = 1200 triangle
        // indices.
        graphics.sizeX = 20;
        graphics.sizeY = 10;
        // Six colours give six 50-pixel slots, one for each eTileType value in order. The map test
        // compares each tile with slot type * 50.
        graphics.terrainTiles = Atlas(new Color(0.45f, 0.75f, 0.3f), new Color(0.8f, 0.7f, 0.45f), new Color(0.3f, 0.3f, 0.3f),
                                      new Color(1f, 0.85f, 0f), new Color(0.1f, 0.45f, 0.1f), new Color(0.6f, 0.55f, 0.5f));
        graphics.CoinAnimation = Effect("CoinAnimation");
        // Slot 0 must hold a material, because the shot command and the tests read the map texture
        // back from sharedMaterials[0].
        tileMap.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material() };
        GameObject highlightTile = new GameObject("HighlightTile");
        AddSprite(highlightTile);
        highlightTile.AddComponent<TileSettings>();
        // The highlight is its own sprite object handed to TileMapMouse. The regeneration test
        // reads its scale after a map rebuild.
        tileMap.AddComponent<TileMapMouse>().highlightTile = highlightTile;

        SpawnerBehaviour spawner = new GameObject("Spawner").AddComponent<SpawnerBehaviour>();
        // The list order gives enemy types 0, 1 and 2, which match the icon names the wave test
        // indexes with EnemyType.
        spawner.SpawnableGameObjects = new List<GameObject> { Enemy("Enemy"), Enemy("Enemy2"), Enemy("Enemy3") };
        new GameObject("TowerRangeHighlighter").AddComponent<TowerRangeHighlighter>().HighlightSprite = Blank();

        GameObject ui = new GameObject("UI");
        // Program.Show walks only the children of UI, so every visible text is created under this
        // object.
        spawner.wavesRemainingText = Label(ui, "tbxWavesRemaining", "");
        spawner.nextWaveTimerText = Label(ui, "tbxNextWaveTimer", "");
        TowerPanel(Child(ui, "TowerGUI").AddComponent<TowerGUI>());
        BuildGUI build = Child(ui, "BuildGUI").AddComponent<BuildGUI>();
        // One projectile prefab is shared by all four tower prefabs.
        GameObject projectile = Projectile();
        // The array index has to equal the TowerType value, because BuildGUI.Build uses the same
        // int both as the enum and as the index into TowerPrefabs.
        build.TowerPrefabs = new[] { eTower.TowerType.BeamTower, eTower.TowerType.HunterTower, eTower.TowerType.AlchemyTower, eTower.TowerType.GoldMine }
            .Select(type => Tower(type, projectile)).ToArray();
        // The warning is a child of BuildGUI, so it hides along with the menu. BuildGUI.Start also
        // switches it off.
        build.TbxWarning = Label(build.gameObject, "TbxWarning", "Not enough coins!").gameObject;
        // The build costs are read from the upgrade classes, so this help text follows any change
        // to them.
        Label(build.gameObject, "tbxTowers", $"0 Beam tower {BeamTowerUpgrades.BuildCost}, 1 Hunter tower {HunterTowerUpgrades.BuildCost}, " +
              $"2 Alchemy tower {AlchemyTowerUpgrades.BuildCost}, 3 Gold mine {GoldMineUpgrades.BuildCost}");
        WaveList(Child(ui, "WaveList").AddComponent<WaveListGUI>());

        Slider slider = Child(ui, "sldGameSpeed").AddComponent<Slider>();
        // Starting at 1 keeps normal speed until a "slide" command moves the slider.
        slider.value = 1;
        Label(ui, "tbxGameSpeed", "").gameObject.AddComponent<GameSpeedBehaviour>().gameSpeed = slider;
        GameObject pause = Child(ui, "Pause");
        // Pause and EndGame carry their own Canvas. Program.Seen skips their texts while that
        // Canvas is disabled, and the tests read its enabled flag.
        pause.AddComponent<Canvas>();
        pause.AddComponent<PauseBehaviour>();
        Label(pause, "tbxPaused", "Paused");
        GameObject endGame = Child(ui, "EndGame");
        endGame.AddComponent<Canvas>();
        EndGameBehaviour end = endGame.AddComponent<EndGameBehaviour>();
        end.header = Label(endGame, "tbxHeader", "");
        end.scoreText = Label(endGame, "tbxScore", "");
    }

    private static void TowerPanel(TowerGUI gui)
    {
        // Each label is assigned to the TowerGUI field of the same name, so a string that names no
        // field makes Set fail.
        foreach (string text in new[] { "TowerType", "Damage", "Range", "FireRate", "TowerLevel", "UpgradeCost", "UpgradeType" })
        {
            Set(gui, text, Label(gui.gameObject, text, ""));
        }
        gui.TbxWarning = Label(gui.gameObject, "TbxWarning", "Not enough coins!").gameObject;
        // Each holder groups the stat labels of one tower type. The gold mine test reads
        // tbxGoldPerSec from MineStatsHolder.
        gui.BeamStatsHolder = Holder(gui.gameObject, "BeamStatsHolder", "tbxIgnoresLight", "tbxIgnoresShadow", "tbxOnHitResReduction");
        gui.HunterStatsHolder = Holder(gui.gameObject, "HunterStatsHolder", "tbxIgnoresArmor", "tbxOnHitArmorReduction", "tbxAoEDamage");
        gui.AlchemyStatsHolder = Holder(gui.gameObject, "AlchemyStatsHolder", "tbxPoisonDamage", "tbxOnHitHealthReduction", "tbxOnHitRegenReduction", "tbxCharmChance");
        gui.MineStatsHolder = Holder(gui.gameObject, "MineStatsHolder", "tbxGoldPerSec");
        // These three labels carry the level-three path names, which the tower panel test reads
        // back in this order.
        gui.UpgradeGUI = Holder(gui.gameObject, "UpgradeGUI", "btnFirstUpgradeText", "btnSecondUpgradeText", "btnThirdUpgradeText");
    }

    // The template stays inactive; each wave's entry is a copy of it.
    private static void WaveList(WaveListGUI list)
    {
        GameObject template = Child(list.gameObject, "WaveTemplate");
        WaveGUI wave = template.AddComponent<WaveGUI>();
        foreach (string text in new[] { "tbxWaveNumber", "tbxWaveType", "tbxWaveSize" })
        {
            // The three labels are made in the order the wave test expects their texts: number,
            // type, size.
            Set(wave, text, Label(template, text, ""));
        }
        Set(wave, "imgIcon", Child(template, "imgIcon").AddComponent<Image>());
        // The template is switched off only after its fields are set. An inactive object is also
        // out of GameObject.Find's reach, so only the copies, found as Wave1, Wave2 and so on, can
        // be looked up.
        template.SetActive(false);
        Set(list, "waveTemplate", template);
    }

    private static GameObject Enemy(string name)
    {
        // The tag is what FindGameObjectsWithTag("Enemy") matches, both in
        // GameMaster.AllEnemiesKilled and in the tests.
        GameObject enemy = new GameObject(name) { tag = "Enemy" };
        AddSprite(enemy);
        // EnemyBehaviour is read here, not added. Adding WaypointAgent has to bring it along, or
        // this line throws.
        enemy.AddComponent<WaypointAgent>().GetComponent<EnemyBehaviour>().HitAnimation = Effect("HitAnimation");
        HealthBar bar = Child(enemy, "HealthBar").AddComponent<HealthBar>();
        bar.TextureWidth = 50;
        bar.TextureHeight = 5;
        return Prefab(enemy);
    }

    // The root sits on the tile's corner; the child centres itself in the tile.
    private static GameObject Tower(eTower.TowerType type, GameObject projectile)
    {
        // The root carries the Tower tag and is what BuildGUI places. TowerBehaviour lives on the
        // child named Tower, so lookups from the root go through GetComponentInChildren.
        GameObject root = new GameObject(type.ToString()) { tag = "Tower" };
        GameObject child = Child(root, "Tower");
        AddSprite(child);
        child.AddComponent<TileSettings>();
        child.AddComponent<AudioSource>();
        TowerBehaviour tower = child.AddComponent<TowerBehaviour>();
        tower.Type = type;
        tower.Projectile = projectile;
        tower.shootClip = new AudioClip();
        // Only the gold mine gets a Particles child drawn on the Effects layer. The last test
        // finds it by that name.
        if (type == eTower.TowerType.GoldMine)
        {
            GameObject particles = Child(child, "Particles");
            particles.AddComponent<ParticleSystem>();
            particles.AddComponent<Renderer>();
            particles.AddComponent<ParticleSystemLayer>().LayerName = "Effects";
        }
        return Prefab(root);
    }

    private static GameObject Projectile()
    {
        GameObject projectile = new GameObject("Projectile");
        projectile.AddComponent<ProjectileBehaviour>().ExplosionAnimation = Effect("ExplosionAnimation");
        // The BoxCollider2D is fetched, not added, so ProjectileBehaviour has to bring it along.
        projectile.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        return Prefab(projectile);
    }

    private static GameObject Core()
    {
        GameObject core = new GameObject("Core");
        core.AddComponent<CoreBehaviour>();
        SetSortingLayer layer = core.AddComponent<SetSortingLayer>();
        // The last test reads this layer and order back from the core copy's SpriteRenderer.
        layer.sortingLayerName = "Core";
        layer.sortingOrder = 1;
        return Prefab(core);
    }

    /// <summary>
    /// Used for the coin, hit and explosion effects. EffectsCycle.DeleteObject removes a copy
    /// within a frame, as the last test shows.
    /// </summary>
    private static GameObject Effect(string name)
    {
        GameObject effect = new GameObject(name);
        AddSprite(effect);
        effect.AddComponent<SpriteSettings>();
        effect.AddComponent<EffectsCycle>();
        return Prefab(effect);
    }

    private static GameObject Prefab(GameObject go)
    {
        // Each template goes through Host.MarkPrefab before a script gets it. Instantiate names
        // its copies with "(Clone)", which the tests search for.
        Host.MarkPrefab(go);
        return go;
    }

    private static Canvas Screen(GameObject parent, string name, string title)
    {
        GameObject screen = Child(parent, name);
        Label(screen, "tbxTitle", title);
        // The Canvas is returned because the menu screens are switched by their enabled flags.
        return screen.AddComponent<Canvas>();
    }

    private static GameObject Holder(GameObject parent, string name, params string[] texts)
    {
        GameObject holder = Child(parent, name);
        foreach (string text in texts)
        {
            Label(holder, text, "");
        }
        return holder;
    }

    private static Text Label(GameObject parent, string name, string text)
    {
        // The child's name is what Show prints before the text and what the tests look labels up
        // by.
        Text label = Child(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Passing false keeps the new child's local position at zero, so it sits on its parent.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    private static void AddSprite(GameObject go)
    {
        go.AddComponent<SpriteRenderer>().sprite = Blank();
    }

    private static Sprite Blank()
    {
        // Every call makes a new 50 by 50 texture with the pivot in the centre, so sprites are
        // never shared.
        return Sprite.Create(new Texture2D(50, 50), new Rect(0, 0, 50, 50), new Vector2(0.5f, 0.5f));
    }

    // One 50x50 tile a colour, left to right in eTileType order.
    private static Texture2D Atlas(params Color[] colours)
    {
        // For example, six colours give a 300 by 50 atlas, and colour i fills x from i * 50 to i *
        // 50 + 49.
        Texture2D atlas = new Texture2D(50 * colours.Length, 50);
        for (int i = 0; i < colours.Length; i++)
        {
            atlas.SetPixels(i * 50, 0, 50, 50, Enumerable.Repeat(colours[i], 50 * 50).ToArray());
        }
        return atlas;
    }

    // Sets a field as Unity's loader would, private [SerializeField] ones included.
    private static void Set(object target, string field, object value)
    {
        // A wrong field name makes GetField return null and SetValue throw, which stops the scene
        // build at the first mismatch.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
