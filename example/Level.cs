/*
 * Builds in code every prefab the game's scripts load by path or are handed, then the arena that
 * both registered scenes construct from them. start seeds Random and builds the prefabs inside
 * Engine.assets, so they stay unwoken templates that are only copied. It then registers two
 * scenes, loads the first and runs one frame. The static prefab fields are shared state:
 * buildPrefabs fills them, and build and the helpers read them, so the prefabs must exist before
 * any scene loads. Small helpers make tagged objects, trigger or solid boxes, bars, fire points
 * and boundaries, and the builders combine them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/*
 * The host's part that the Unity editor did: builds the prefabs the scripts load or are handed, and the
 * level (registered under scene 0 and 1) with its objects wired as the scripts expect. Plain boxes.
 *
 * The arena's ground runs from -24 to 24 on x and z; players and bots stand at y = 1.
 * Respawn points: (-18, 18), (18, 18), (-18, -18), (18, -18).
 * North (z = 10): spikes x -12, laser wall x -6, unbreakable wall x 0, breakable wall x 6.
 * z = 3: proximity mine x -6, traction orb x 13 (its field 6 wide).
 * z = -4: heal x -12, max health x -8, speed x -4, temporary speed x 0, bottom teleporter x 8.
 * z = -10: weapon pickups 1 to 5 (shotgun, railgun, mine layer, shield, cannon) at x -8, -4, 0, 4, 8.
 * Enemy turret (0, 18), spin turret (0, -18), upper platform (18, 0) at height 6 with the top teleporter on it.
 */
public static class Level
{
    /// <summary>
    /// Filled once by buildPrefabs. body and pickup read spawnerPrefab and particlePrefab, and
    /// build hands botPrefab, playerPrefab and shotPrefab to scene objects, so all of them are null
    /// until Engine.assets has run buildPrefabs.
    /// </summary>
    static PlayerController playerPrefab;
    static BotController botPrefab;
    static ActiveObjectSpawner spawnerPrefab;
    static GenericParticle particlePrefab;
    static MachineGunShotController shotPrefab;
    /// <summary>
    /// Layer given to every bullet prefab; the player's gun turns it into the mask 1 &lt;&lt; 8 =
    /// 256.
    /// </summary>
    const int bulletLayer = 8;

    // Builds the prefabs, registers the level, loads scene 0 with a fixed seed and runs its first frame,
    // where the player and the bot are spawned
    public static void start(int seed = 7)
    {
        // Seeded before anything is built, so every draw that the builders and scripts make from
        // Random comes from the sequence this seed fixes.
        Random.InitState(seed);
        Engine.assets(buildPrefabs);
        // Both scenes build the same arena, and each passes the other index: scene 0's
        // GameController gets sceneIndex 1 and scene 1's gets 0.
        Engine.registerScene(0, () => build(1));
        Engine.registerScene(1, () => build(0));
        Engine.loadScene(0);
        Engine.frame();
    }

    /// <summary>
    /// Looked up by tag on every read rather than cached, so each respawned player is found again,
    /// and the result is null while none is found.
    /// </summary>
    public static PlayerController player => find<PlayerController>("Player");

    /// <summary>
    /// The ?. gives null for a missing tag instead of calling GetComponent on nothing.
    /// </summary>
    public static T find<T>(string tag) where T : Component => GameObject.FindGameObjectWithTag(tag)?.GetComponent<T>();

    /* Building blocks */

    static GameObject make(string name, string tag, Vector3 position, Transform parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent;
        // Set after parenting and as a world position, which is why callers pass absolute points
        // such as parent.position plus an offset.
        g.transform.position = position;
        return g;
    }

    static GameObject box(string name, string tag, Vector3 position, Vector3 size, bool trigger, Transform parent = null)
    {
        GameObject g = make(name, tag, position, parent);
        // A trigger box senses overlaps, as pickups and boundaries need; a solid one blocks, as
        // the ground, walls, player and bot do.
        Collider c = g.AddComponent<Collider>();
        c.size = size;
        c.isTrigger = trigger;
        g.AddComponent<Renderer>();
        return g;
    }

    static Vector3 v(float x, float y, float z) => new Vector3(x, y, z);

    /// <summary>
    /// A square trigger of side size and height 2, centred on its owner and parented to it so it
    /// moves with it: 12 and 16 for the bot, 4 for respawn points, 5 for teleporters and 6 for the
    /// orb.
    /// </summary>
    static TurretBoundaryController boundary(Transform parent, float size) =>
        box("Boundary", "Untagged", parent.position, v(size, 2, size), true, parent).AddComponent<TurretBoundaryController>();

    /// <summary>
    /// Placed ahead units along world z from the gun when built; as the gun's child it then moves
    /// with it.
    /// </summary>
    static Transform firePoint(Transform gun, float ahead) => make("FirePoint", "Untagged", gun.position + v(0, 0, ahead), gun).transform;

    static T text<T>(string name, Transform parent) where T : Component => make(name, "Untagged", parent.position, parent).AddComponent<T>();

    /// <summary>
    /// The bar sits 1.5 above its parent. billboard is true for bot and turret bars and false for
    /// the player's HUD bar.
    /// </summary>
    static HealthBar healthBar(Transform parent, bool billboard)
    {
        GameObject g = make("HealthBar", "Untagged", parent.position + v(0, 1.5f, 0), parent);
        HealthBar bar = g.AddComponent<HealthBar>();
        bar.slider = g.AddComponent<Slider>();
        bar.fill = g.AddComponent<Image>();
        bar.gradient = new Gradient();
        if (billboard) g.AddComponent<Billboard>();
        return bar;
    }

    static BoostBar boostBar(string name, Transform parent)
    {
        GameObject g = make(name, "Untagged", parent.position + v(0, 1, 0), parent);
        BoostBar bar = g.AddComponent<BoostBar>();
        bar.slider = g.AddComponent<Slider>();
        return bar;
    }

    /// <summary>
    /// Gives an ActiveObject its Rigidbody with the given drag (10 for player and bot, 0 for
    /// turrets and the breakable wall), plus the shared death particle and respawner prefabs. It
    /// may therefore only run after particlePrefab and spawnerPrefab are built.
    /// </summary>
    static T body<T>(GameObject g, float drag = 0) where T : ActiveObject
    {
        g.AddComponent<Rigidbody>().drag = drag;
        T script = g.AddComponent<T>();
        script.deathParticle = particlePrefab;
        script.activityRespawner = spawnerPrefab;
        return script;
    }

    static T bullet<T>(string path, Vector3 size) where T : Component
    {
        // Bullets are parentless trigger boxes tagged CollisionBullet on bulletLayer.
        GameObject g = box(path, "CollisionBullet", Vector3.zero, size, true);
        g.layer = bulletLayer;
        g.AddComponent<Rigidbody>();
        // Registered under the exact spelling of path: "cluster" loads as Prefabs/bullets/cluster
        // and "RailGunShot" as Prefabs/bullets/RailGunShot.
        Resources.add("Prefabs/bullets/" + path, g);
        return g.AddComponent<T>();
    }

    // A dropped pickup: a root holding its holder script, a child holding the pickup
    static void dropped<THolder, TPickup>(string path, string tag, System.Action<THolder, TPickup> link)
        where THolder : Component where TPickup : Component
    {
        // The name is the text after the first slash, so "StatModifiers/BulletDamage" gives
        // BulletDamage. Without a slash, IndexOf gives -1 and the whole path is kept.
        string name = path.Substring(path.IndexOf('/') + 1);
        GameObject root = make(name, "Untagged", Vector3.zero);
        TPickup pickup = box(name + "Pickup", tag, Vector3.zero, v(1, 1, 1), true, root.transform).AddComponent<TPickup>();
        // link stores the child pickup in the holder's field. Because both live in one tree, a
        // copy of the root points at its own child pickup.
        link(root.AddComponent<THolder>(), pickup);
        // The key keeps the folder, as in Prefabs/Pickups/ScrapPickups/ScrapHealth.
        Resources.add("Prefabs/Pickups/" + path, root);
    }

    /* Prefabs */

    static void buildPrefabs()
    {
        bullet<ClusterController>("cluster", v(0.2f, 0.2f, 0.2f));
        // shotPrefab keeps the machine-gun shot, which build later hands to the proximity mine as
        // its cluster.
        shotPrefab = bullet<MachineGunShotController>("MachineGunShot", v(0.2f, 0.2f, 0.2f));
        bullet<MineController>("Mine", v(0.5f, 0.5f, 0.5f));
        bullet<PushBackShotController>("PushBackShot", v(1, 1, 0.3f));
        bullet<RailgunShotController>("RailGunShot", v(0.2f, 0.2f, 0.6f));
        bullet<ShotgunShotController>("ShotgunShot", v(0.2f, 0.2f, 0.2f));
        bullet<ClusterBombController>("cluster_bomb", v(0.4f, 0.4f, 0.4f));
        bullet<CannonShotController>("CannonShot", v(0.5f, 0.5f, 0.5f));
        // The death particle has a Rigidbody and a Renderer but no Collider, and it is registered
        // among the bullets.
        GameObject particle = make("GenericParticle", "Untagged", Vector3.zero);
        particle.AddComponent<Rigidbody>();
        particle.AddComponent<Renderer>();
        particlePrefab = particle.AddComponent<GenericParticle>();
        Resources.add("Prefabs/bullets/GenericParticle", particle);
        dropped<ScrapHealth, ScrapHealthPickup>("ScrapPickups/ScrapHealth", "ScrapHealthPickup", (h, p) => h.scrapHealthPickup = p);
        dropped<BulletDamage, BulletDamagePickup>("StatModifiers/BulletDamage", "BulletDamagePickup", (h, p) => h.bulletDamage = p);
        dropped<BulletSpeed, BulletSpeedPickup>("StatModifiers/BulletSpeed", "BulletSpeedPickup", (h, p) => h.bulletSpeed = p);
        dropped<TimeBetweenShots, TimeBetweenShotsPickup>("StatModifiers/TimeBetweenShots", "TimeBetweenShotsPickup", (h, p) => h.timeBetweenShots = p);
        // Made before buildPlayer and buildBot, because body stores spawnerPrefab and
        // particlePrefab in them.
        spawnerPrefab = make("ActiveObjectSpawner", "Untagged", Vector3.zero).AddComponent<ActiveObjectSpawner>();
        buildPlayer();
        buildBot();
    }

    static void buildPlayer()
    {
        // A solid 1-unit box tagged Player, which is how Level.player finds its copies; body gives
        // it drag 10.
        GameObject g = box("Player", "Player", v(0, 1, 0), v(1, 1, 1), false);
        playerPrefab = body<PlayerController>(g, 10);
        g.AddComponent<PlayerPickupController>();
        GameObject gun = make("Gun", "PlayerComponent", g.transform.position, g.transform);
        playerPrefab.gunController = gun.AddComponent<WeaponController>();
        playerPrefab.gunController.firePoint = firePoint(gun.transform, 1);
        playerPrefab.gunController.layer = 1 << bulletLayer; // the aim's ray passes through bullets
        // All texts and bars hang under one HUD child, so each copy of the player carries its own
        // set.
        Transform hud = make("HUD", "PlayerComponent", g.transform.position, g.transform).transform;
        playerPrefab.textCurrentSpeed = text<TextMeshProUGUI>("Speed", hud);
        playerPrefab.textCurrentWeapon = text<TextMeshProUGUI>("Weapon", hud);
        playerPrefab.textWeaponCharge = text<TextMeshProUGUI>("WeaponCharge", hud);
        playerPrefab.textWeaponAmmo = text<TextMeshProUGUI>("Ammo", hud);
        playerPrefab.textPickupStats = text<TextMeshProUGUI>("PickupStats", hud);
        playerPrefab.textHealthBar = text<TextMeshProUGUI>("HealthText", hud);
        playerPrefab.healthBar = healthBar(hud, false);
        playerPrefab.boostBar = boostBar("BoostBar", hud);
        // A second BoostBar serves as the shot timer; Program's hud prints the value of both bars.
        playerPrefab.timeBetweenShotsBar = boostBar("TimeBetweenShotsBar", hud);
    }

    static void buildBot()
    {
        // Built like the player, but with a BotGunController under an Untagged Gun and a
        // NavMeshAgent on the root.
        GameObject g = box("Bot", "Bot", v(0, 1, 0), v(1, 1, 1), false);
        botPrefab = body<BotController>(g, 10);
        botPrefab.agent = g.AddComponent<NavMeshAgent>();
        GameObject gun = make("Gun", "Untagged", g.transform.position, g.transform);
        botPrefab.gunController = gun.AddComponent<BotGunController>();
        botPrefab.gunController.firePoint = firePoint(gun.transform, 1);
        // Two triggers centred on the bot that move with it: 12 wide for selection and 16 wide for
        // shooting.
        botPrefab.selectionBoundary = boundary(g.transform, 12);
        botPrefab.shootingBoundary = boundary(g.transform, 16);
        botPrefab.healthBar = healthBar(g.transform, true);
    }

    /* The level */

    static void build(int otherScene)
    {
        // Runs while loadScene has loading set, so nothing wakes until build returns and every
        // reference below is set before any Awake.
        GameObject controller = make("GameController", "GameController", Vector3.zero);
        GameController game = controller.AddComponent<GameController>();
        game.gameManagerTimer = controller.AddComponent<GameManagerTimer>();
        game.gameManagerTimer.textCurrentTime = text<TextMeshProUGUI>("CurrentTime", controller.transform);
        game.gameManagerTimer.textPreviousTime = text<TextMeshProUGUI>("PreviousTime", controller.transform);
        game.gameManagerTimer.textLongestTime = text<TextMeshProUGUI>("LongestTime", controller.transform);
        game.loader = controller.AddComponent<PrefabLoader>();
        game.sceneIndex = otherScene;

        // The spawner holds only the prefab references; the level itself places no player or bot.
        ObjectSpawner spawner = make("SpawnManager", "SpawnManager", Vector3.zero).AddComponent<ObjectSpawner>();
        spawner.bot = botPrefab;
        spawner.player = playerPrefab;

        // Four corner points at y = 1, each with its own 4-wide boundary as respawnCheck.
        foreach (Vector3 p in new[] { v(-18, 1, 18), v(18, 1, 18), v(-18, 1, -18), v(18, 1, -18) })
        {
            GameObject point = make("RespawnPoint", "RespawnPoint", p);
            point.AddComponent<RespawnContainer>().respawnCheck = boundary(point.transform, 4);
        }

        // Placed 20 up and 10 back from the centre and turned 60 degrees about x. The minimap
        // camera at height 40 has no rotation set.
        GameObject mainCamera = make("Main Camera", "MainCamera", v(0, 20, -10));
        mainCamera.transform.rotation = Quaternion.Euler(60, 0, 0);
        mainCamera.AddComponent<Camera>();
        GameObject miniMap = make("MiniMapCamera", "Untagged", v(0, 40, 0));
        miniMap.AddComponent<Camera>();
        miniMap.AddComponent<MiniMapCameraController>();

        // 48 by 48 and 4 thick, centred at y = -2, so its top face lies at y = 0.
        box("Ground", "Ground", v(0, -2, 0), v(48, 4, 48), false);
        // A trigger 50 wide, reaching one unit past the ground on each side. With centre 5 and
        // height 30 it spans y -10 to 20.
        box("ArenaEdge", "Untagged", v(0, 5, 0), v(50, 30, 50), true).AddComponent<DestroyByBoundary>();

        box("Spikes", "Spikes", v(-12, 1, 10), v(2, 1, 2), false).AddComponent<SpikeController>();
        box("LaserWall", "LaserWall", v(-6, 1, 10), v(3, 2, 0.5f), true).AddComponent<laserWallController>();
        GameObject wall = box("UnbreakableWall", "UnbreakableWall", v(0, 1, 10), v(3, 2, 1), false);
        // A trigger parented to the wall and 0.3 larger on each side (3.6 against 3, 1.6 against
        // 1), so contact reaches it before the solid wall.
        box("WallEdge", "Untagged", v(0, 1, 10), v(3.6f, 2, 1.6f), true, wall.transform).AddComponent<UnbreakableWallDamageBoundary>();
        // The breakable wall is the one wall built through body, with drag 0.
        body<BreakableWallController>(box("BreakableWall", "BreakableWall", v(6, 1, 10), v(3, 2, 1), false));

        // A 3 by 2 by 3 trigger whose cluster is the machine-gun shot prefab.
        box("ProximityMine", "ProximityMine", v(-6, 1, 3), v(3, 2, 3), true).AddComponent<ProximityMineController>().cluster = shotPrefab;
        GameObject orb = make("TractionOrb", "TractionOrb", v(13, 1, 3));
        // The orb root has no collider of its own; the 6-wide boundary and the 1-unit Core trigger
        // are its children.
        orb.AddComponent<TractionOrbController>().tractionBoundary = boundary(orb.transform, 6);
        box("Core", "Untagged", orb.transform.position, v(1, 1, 1), true, orb.transform).AddComponent<TractionOrbDamageController>();

        pickup<HealPickup>("HealPickup", v(-12, 1, -4));
        pickup<MaxHealthPickup>("MaxHealthPickup", v(-8, 1, -4));
        pickup<SpeedPickup>("SpeedPickup", v(-4, 1, -4));
        pickup<TemporarySpeedPickup>("TemporarySpeedPickup", v(0, 1, -4));
        // x = -12 + 4i places indices 1 to 5 at -8, -4, 0, 4 and 8.
        for (int i = 1; i <= 5; i++) pickup<WeaponPickup>("WeaponPickup", v(-12 + 4 * i, 1, -10)).weaponIndex = i;

        GameObject turret = box("EnemyTurret", "Turret", v(0, -2, 18), v(1, 1, 1), false);
        EnemyTurretController enemy = body<EnemyTurretController>(turret);
        // Built by hand rather than through boundary, so it is 12 wide and 6 tall instead of 2
        // tall.
        enemy.boundary = box("Boundary", "Untagged", turret.transform.position, v(12, 6, 12), true, turret.transform).AddComponent<TurretBoundaryController>();
        GameObject turretGun = make("Gun", "Untagged", turret.transform.position, turret.transform);
        enemy.gunController = turretGun.AddComponent<TurretGunController>();
        enemy.gunController.firePoint = firePoint(turretGun.transform, 1);
        enemy.healthBar = healthBar(turret.transform, true);

        GameObject spin = box("SpinTurret", "SpinTurret", v(0, -2, -18), v(1, 1, 1), false);
        SpinTurretController spinner = body<SpinTurretController>(spin);
        GameObject spinGun = make("Gun", "Untagged", spin.transform.position, spin.transform);
        // The spin gun's script is kept on no field, so it is reached only through its object; its
        // fire point sits 1.2 ahead, not 1.
        spinGun.AddComponent<SpinTurretGunController>().firePoint = firePoint(spinGun.transform, 1.2f);
        spinner.healthBar = healthBar(spin.transform, true);

        box("UpperPlatform", "UpperPlatform", v(18, 6, 0), v(8, 1, 8), false).AddComponent<UpperPlatformController>();
        GameObject bottom = box("BottomTeleporter", "BottomTeleporter", v(8, 1, -4), v(1.5f, 1, 1.5f), true);
        GameObject top = box("TopTeleporter", "TopTeleporter", v(18, 7, 0), v(1.5f, 1, 1.5f), true);
        BottomTeleportController down = bottom.AddComponent<BottomTeleportController>();
        TopTeleportController up = top.AddComponent<TopTeleportController>();
        // Each teleporter holds the other and gets a 5-wide boundary around the other pad: down
        // watches the top pad and up watches the bottom one.
        down.top = up;
        up.bottom = down;
        down.topBoundary = boundary(top.transform, 5);
        up.bottomBoundary = boundary(bottom.transform, 5);
    }

    static T pickup<T>(string tag, Vector3 position) where T : PermenantPickupController
    {
        GameObject g = box(tag, tag, position, v(1, 1, 1), true);
        T script = g.AddComponent<T>();
        // Each permanent pickup gets respawnTime 5, the shared respawner prefab and its own child
        // bar named Bar; its name and tag are the same string.
        script.respawnTime = 5;
        script.activityRespawner = spawnerPrefab;
        script.boostBar = boostBar("Bar", g.transform);
        return script;
    }
}
