/*
 * Drives the level through Play, one fact per gameplay job. Each test builds a fresh level, feeds
 * input actions, advances simulated time with wait or until, and then reads positions, HUD text,
 * health and object counts. The coordinates given to walkTo and the wait lengths are tied to where
 * pickups, hazards and teleporters sit and to how long each cooldown lasts. Play's constructor has
 * already run 0.1 s before any test line, which several timings below count in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job of the game, through the example's level
public class JobTests
{
    /// <summary>
    /// These are the four corners at height 1, 36 apart on each axis. The player must land exactly
    /// on one, and the bot only within 0.5 of one.
    /// </summary>
    static readonly Vector3[] respawnPoints = { new Vector3(-18, 1, 18), new Vector3(18, 1, 18), new Vector3(-18, 1, -18), new Vector3(18, 1, -18) };

    [Fact]
    public void levelStartLoadsPrefabsSpawnsApartAndCountsTime()
    {
        var play = new Play();
        PrefabLoader loader = play.find<PrefabLoader>("GameController");
        // All thirteen prefab slots on the loader must be filled at level start.
        Object[] loaded = { loader.cluster, loader.clusterBomb, loader.bullet, loader.mine, loader.shield, loader.railgunShot, loader.shotgunShot,
            loader.cannonShot, loader.deathParticle, loader.scrapHealth, loader.bulletDamage, loader.bulletSpeed, loader.timeBetweenShots };
        Assert.All(loaded, o => Assert.True(o != null));
        Vector3 player = play.player.transform.position, bot = play.bot.transform.position;
        Assert.Contains(player, respawnPoints);
        Assert.Contains(respawnPoints, p => Vector3.Distance(p, bot) < 0.5f);
        // Two different corners are at least 36 apart, so a gap above 5 shows the player and bot
        // did not share a corner.
        Assert.True(Vector3.Distance(player, bot) > 5);
        // Added to the constructor's 0.1 s, this brings the clock to 2 s, which the timer text
        // shows as a whole number.
        play.wait(1.9f);
        Assert.Equal("Current Time: 2", play.find<GameController>("GameController").gameManagerTimer.textCurrentTime.text);

        // more than there are free points: they share the points again
        play.find<ObjectSpawner>("SpawnManager").spawnInitialBotsAndPlayer(3, 0);
        // The level's one bot plus 3 more gives the expected 4, even though there are fewer than 3
        // free points left.
        Assert.Equal(4, play.count("Bot"));
    }

    [Fact]
    public void moveWalksTurnsTheBodyAndTheCamerasFollow()
    {
        var play = new Play();
        Transform player = play.player.transform;
        Vector3 from = player.position;
        play.press("Move", -1, 0);
        play.wait(1);
        // Full left stick for 1 s moves the player 5.9 to 6.1 units, which matches the default
        // speed of 6 shown on the HUD.
        Assert.InRange(from.x - player.position.x, 5.9f, 6.1f);
        // Moving along -x turns the body to yaw 270.
        Assert.InRange(player.eulerAngles.y, 269, 271);
        // The main camera is compared by exact equality, so it must sit at a fixed offset of 20 up
        // and 10 back on z in the same frame, with no lag.
        Assert.Equal(player.position + new Vector3(0, 20, -10), play.find<Camera>("MainCamera").transform.position);
        Transform miniMap = Engine.objects.First(g => g.GetComponent<MiniMapCameraController>() != null).transform;
        // The minimap camera copies the player's x and z and stays at height 40.
        Assert.Equal(new Vector3(player.position.x, 40, player.position.z), miniMap.position);

        play.find<GameController>("GameController").useVelocity = false; // MovePosition instead
        from = player.position;
        play.wait(1);
        // Moving by position must still cover about 6 units a second.
        Assert.InRange(from.x - player.position.x, 5.9f, 6.1f);
    }

    [Fact]
    public void boostDoublesSpeedWhileTheBarLastsThenRecharges()
    {
        var play = new Play();
        PlayerController player = play.player;
        play.press("Boost");
        play.wait(1);
        // Boost doubles the speed from 6 to 12.
        Assert.Equal("Speed: 12", player.textCurrentSpeed.text);
        // The bar starts at 75, as the HUD test checks, so 54.5 to 55.5 after 1 s means it drains
        // about 20 a second.
        Assert.InRange(player.boostBar.slider.value, 54.5f, 55.5f);
        play.wait(3);
        // At 20 a second the remaining 55 runs out in under 3 s, and speed drops back to 6 even
        // though Boost is still held.
        Assert.Equal("Speed: 6", player.textCurrentSpeed.text);
        float empty = player.boostBar.slider.value;
        play.release("Boost");
        play.wait(1);
        // After Boost is released, the bar refills by about 25 in 1 s.
        Assert.InRange(player.boostBar.slider.value - empty, 24.5f, 25.5f);
    }

    [Fact]
    public void aimTurnsTheGunThenLooksAtWhatTheRayHit()
    {
        var play = new Play();
        WeaponController gun = play.player.gunController;
        play.press("Aim", -1, 0);
        play.wait(0.5f);
        // A left Aim stick turns the gun to yaw 270 within half a second.
        Assert.InRange(gun.transform.eulerAngles.y, 269, 271);
        play.release("Aim");
        // Once the stick is released, the gun aims at whatever the ray hit; walking 4 north gives
        // it a new position to aim from.
        play.walkTo(play.player.transform.position + new Vector3(0, 0, 4));
        // the ray west from (18, -18) hit the east face of the respawn check around (-18, -18)
        Vector3 toHit = (new Vector3(-16, 1, -18) - gun.transform.position).normalized;
        // Unit vectors are compared, so the check is on direction only, not on distance to the
        // hit.
        Assert.True(Vector3.Distance(gun.transform.forward, toHit) < 0.01f);
    }

    [Fact]
    public void shootFiresBulletsThatHurtTheBotAndAreRemembered()
    {
        var play = new Play();
        BotController bot = play.bot;
        play.press("Aim", 0, 1); // the bot comes down from the north
        play.press("Shoot");
        play.wait(0.5f);
        // At least two shots in 0.5 s fits the 0.2 s time between shots shown in the HUD test.
        Assert.True(play.count("MachineGunShot") >= 2);
        Assert.True(play.until(() => bot.getCurrentHealth() < 80));
        // The bot starts at 80, as the rule tests show when only its own side's shot touches it.
        // The first 10-damage hit that drops it below 80 therefore leaves 70.
        Assert.Equal(70, bot.getCurrentHealth());
        Assert.Equal("Player", bot.getLastDamagedBy());
        // The player's own bullets leave it at full health.
        Assert.Equal(100, play.player.getCurrentHealth());
    }

    [Fact]
    public void changeWeaponStepsToTheNextHeldAndNotWhileFiring()
    {
        var play = new Play(withBot: false);
        // Inventory indices run 0 Machine Gun, 1 Shotgun, 2 Railgun, 3 Mine Layer, 4 Shield, 5
        // Cannon. take also switches to the weapon it picks up, so this test ends holding the
        // Shotgun.
        play.take(5);
        play.take(1);
        TMPro.TextMeshProUGUI weapon = play.player.textCurrentWeapon;
        Assert.Equal("Weapon: Shotgun", weapon.text);
        play.press("Shoot");
        play.press("ChangeWeapon");
        play.wait(0.1f);
        // ChangeWeapon pressed while Shoot is held leaves the weapon as it was.
        Assert.Equal("Weapon: Shotgun", weapon.text);
        play.release("Shoot");
        play.press("ChangeWeapon");
        play.wait(0.1f);
        // With only 0, 1 and 5 held, the step from Shotgun skips the empty 2 to 4 and lands on
        // Cannon, and the next step wraps round to Machine Gun.
        Assert.Equal("Weapon: Cannon", weapon.text);
        play.press("ChangeWeapon");
        play.wait(0.1f);
        Assert.Equal("Weapon: Machine Gun", weapon.text);
    }

    [Fact]
    public void weaponPickupsGiveWeaponsWhoseAmmoRunsDownAndRefills()
    {
        var play = new Play(withBot: false);
        PlayerController player = play.player;
        // Taking 5 down to 1 ends holding the Shotgun, so six presses visit indices 2, 3, 4, 5, 0
        // and back to 1.
        for (int i = 5; i >= 1; i--) play.take(i);
        string[] shown = new string[6];
        for (int i = 0; i < 6; i++)
        {
            play.press("ChangeWeapon");
            play.wait(0.1f);
            shown[i] = player.textCurrentWeapon.text + " " + player.textWeaponAmmo.text;
        }
        // Railgun and Mine Layer hold 5, Cannon 3 and Shotgun 10, while Machine Gun and Shield are
        // unlimited.
        Assert.Equal(new[] { "Weapon: Railgun Ammo: 5 / 5", "Weapon: Mine Layer Ammo: 5 / 5", "Weapon: Shield Ammo: Unlimited",
            "Weapon: Cannon Ammo: 3 / 3", "Weapon: Machine Gun Ammo: Unlimited", "Weapon: Shotgun Ammo: 10 / 10" }, shown);
        play.press("Shoot");
        play.wait(0.1f);
        play.release("Shoot");
        Assert.Equal(5, play.count("ShotgunShot"));
        // One trigger pull spawns five shotgun shots but costs a single round, taking ammo from 10
        // to 9.
        Assert.Equal("Ammo: 9 / 10", player.textWeaponAmmo.text);
        play.take(1);
        play.wait(0.1f);
        // Walking over the Shotgun pickup again refills its ammo to 10.
        Assert.Equal("Ammo: 10 / 10", player.textWeaponAmmo.text);
    }

    [Fact]
    public void permanentPickupHealsThenFadesAndComesBack()
    {
        var play = new Play(withBot: false);
        HealPickup heal = play.find<HealPickup>("HealPickup");
        play.until(() => heal.isReadyForPickup());
        play.player.setCurrentHealth(50);
        play.walkTo(new Vector3(18, 1, -7), new Vector3(-12, 1, -7), new Vector3(-12, 1, -4));
        // The pickup heals 20, taking health from 50 to 70.
        Assert.Equal(70, play.player.getCurrentHealth());
        Assert.Equal(0.1f, heal.m.color.a);
        // Once taken, the pickup fades to alpha 0.1 and its bar reads between 4 and 5; five
        // seconds later it is ready again at full alpha.
        Assert.InRange(heal.boostBar.slider.value, 4, 5);
        play.wait(5);
        Assert.True(heal.isReadyForPickup());
        Assert.Equal(1f, heal.m.color.a);

        // a temporary speed taken twice, with a speed pickup between: each boost ends on its own
        PlayerController player = play.player;
        TemporarySpeedPickup temporary = play.find<TemporarySpeedPickup>("TemporarySpeedPickup");
        Vector3[] overTemporary = { new Vector3(0, 1, -7), new Vector3(0, 1, -4), new Vector3(0, 1, -7) };
        play.walkTo(overTemporary);
        play.walkTo(new Vector3(-4, 1, -7), new Vector3(-4, 1, -4), new Vector3(-4, 1, -7));
        play.until(() => temporary.isReadyForPickup());
        play.walkTo(overTemporary);
        // Worked sum: 6, plus 3 from the first temporary pickup, plus 1 from the permanent speed
        // pickup, plus 3 from the second temporary pickup, gives 13.
        Assert.Equal(13, player.getUpdatedMaxSpeed());
        Assert.True(play.until(() => player.getUpdatedMaxSpeed() < 13));
        // When the first boost ends it removes only its own 3, so max and current speed are both
        // 10.
        Assert.Equal(new[] { 10, 10 }, new[] { player.getUpdatedMaxSpeed(), player.getCurrentSpeed() });
        play.wait(6);
        // After the second boost ends, 7 remains from the permanent +1, and the default max speed
        // is still 6.
        Assert.Equal(new[] { 7, 7, 6 }, new[] { player.getUpdatedMaxSpeed(), player.getCurrentSpeed(), player.getDefaultMaxSpeed() });
    }

    [Fact]
    public void deadBotDropsAStatPickupByItsWeaponThatFadesOrIsTaken()
    {
        var play = new Play();
        BotController bot = play.bot;
        play.until(() => Vector3.Distance(bot.transform.position, play.player.transform.position) < 12);
        string weapon = bot.gunController.activeWeapon.getWeaponName();
        Vector3 at = bot.transform.position;
        bot.setCurrentHealth(0);
        play.wait(0.1f);
        string[] drops = { "TimeBetweenShots", "BulletDamage", "BulletSpeed" };
        // The bot's weapon picks the drop: Machine Gun gives TimeBetweenShots, Shotgun gives
        // BulletDamage and Railgun gives BulletSpeed.
        string drop = drops[System.Array.IndexOf(new[] { "Machine Gun", "Shotgun", "Railgun" }, weapon)];
        Assert.Equal(1, play.count(drop));
        play.walkTo(at);
        Assert.Equal(0, play.count(drop));
        // Taking the drop changes the HUD to 95% time between shots, or to 110 damage or 110
        // speed.
        Assert.Contains(drop == "TimeBetweenShots" ? "Time Between Shots: 95%" : drop == "BulletDamage" ? "Bullet Damage: 110" : "Bullet Speed: 110",
            play.player.textPickupStats.text);

        EnemyTurretController turret = play.find<EnemyTurretController>("Turret");
        // The turret needs 2 s to rise, as the turret test shows.
        play.wait(2);
        turret.setCurrentHealth(0);
        play.wait(0.1f);
        Assert.Equal(1, play.count("ScrapHealth"));
        play.wait(5);
        // Scrap that nobody takes is gone 5 s after it drops.
        Assert.Equal(0, play.count("ScrapHealth"));
    }

    [Fact]
    public void deadPlayerBurstsAndComesBackSafelyWhereNoOneStands()
    {
        var play = new Play();
        GameManagerTimer timer = play.find<GameController>("GameController").gameManagerTimer;
        // Counting the constructor's 0.1 s, the player's life lasts about 3 s, which the timer
        // records.
        play.wait(2.9f);
        play.player.setCurrentHealth(0);
        play.wait(0.1f);
        Assert.Null(play.player);
        Assert.Equal(75, play.count("GenericParticle"));
        Assert.InRange(timer.previousplayerTime, 2.9f, 3.1f);
        // On the first death, the longest life equals the one just ended.
        Assert.Equal(timer.previousplayerTime, timer.longestPlayerTime);
        play.wait(4.8f);
        Assert.Null(play.player);
        // With 0.1 s already past, the respawn comes between about 4.9 and 5.2 s after death.
        Assert.True(play.until(() => play.player != null, 0.3f));
        PlayerController player = play.player;
        Assert.Contains(player.transform.position, respawnPoints);
        Assert.NotEqual(new Vector3(18, 1, -18), player.transform.position); // it stood at that point when it died
        play.wait(0.2f);
        // The player can't be damaged for a short time after respawning; the protection is still
        // on at 0.2 s and has ended by 0.7 s.
        Assert.False(player.canPlayerBeDamaged());
        play.wait(0.5f);
        Assert.True(player.canPlayerBeDamaged());

        play.press("GodMode");
        player.setCurrentHealth(0);
        play.wait(0.5f);
        // In god mode, health set to 0 neither removes nor replaces the player.
        Assert.True(play.player == player);
    }

    [Fact]
    public void botFollowsShootsWithHalfDamageDiesAndComesBack()
    {
        var play = new Play();
        BotController bot = play.bot;
        PlayerController player = play.player;
        float start = Vector3.Distance(bot.transform.position, player.transform.position);
        play.wait(2);
        // The bot closes by more than 6 units in 2 s.
        Assert.True(Vector3.Distance(bot.transform.position, player.transform.position) < start - 6);
        Weapon weapon = bot.gunController.activeWeapon;
        Assert.Equal(0.5f, weapon.getBulletDamageModifier());
        // Bot weapons start at half damage and 1.25 times the time between shots.
        Assert.Equal(1.25f, weapon.getTimeBetweenShotsModifier());
        Assert.True(play.until(() => player.getCurrentHealth() < 100, 15));
        Assert.Equal("Bot", player.getLastDamagedBy());
        // At half damage a 10-damage hit costs 5. For the Railgun, which deals 25 in the rule
        // tests, the loss of 12 matches half of 25 with the fraction dropped.
        Assert.Equal(weapon.getWeaponName() == "Railgun" ? 88 : 95, player.getCurrentHealth());

        bot.setCurrentHealth(0);
        play.wait(2.9f);
        Assert.Equal(0, play.count("Bot"));
        play.wait(0.2f);
        // The bot returns between 2.9 and 3.1 s after death.
        Assert.Equal(1, play.count("Bot"));
    }

    [Fact]
    public void enemyTurretRisesShootsInRangeDiesIntoScrapAndRisesAgain()
    {
        var play = new Play(withBot: false);
        EnemyTurretController turret = play.find<EnemyTurretController>("Turret");
        // The turret starts below ground.
        Assert.True(turret.transform.position.y < 0);
        play.wait(2);
        Assert.True(turret.transform.position.y >= 1.5f);
        // This route brings the player within the turret's range.
        play.walkTo(new Vector3(20, 1, -7), new Vector3(20, 1, 14), new Vector3(4, 1, 14));
        Assert.True(play.until(() => play.player.getLastDamagedBy() == "Turret", 5));

        turret.setCurrentHealth(0);
        play.wait(0.1f);
        Assert.Equal(1, play.count("ScrapHealth"));
        // The object found by the Turret tag has the name EnemyTurret, and it is gone once it
        // dies.
        Assert.Equal(0, play.count("EnemyTurret"));
        play.wait(10);
        EnemyTurretController again = play.find<EnemyTurretController>("Turret");
        // The turret that returns 10 s later starts below ground again and rises in 2 s.
        Assert.True(again.transform.position.y < 0);
        play.wait(2);
        Assert.True(again.transform.position.y >= 1.5f);
    }

    [Fact]
    public void spinTurretRisesSpinsFiresDiesAndComesBack()
    {
        var play = new Play(withBot: false);
        SpinTurretController spin = play.find<SpinTurretController>("SpinTurret");
        play.wait(2);
        Assert.True(spin.transform.position.y >= 1);
        float angle = spin.transform.eulerAngles.y;
        play.wait(1);
        // The spin turret turns 37 to 38 degrees a second.
        Assert.InRange(spin.transform.eulerAngles.y - angle, 37, 38);
        // Machine-gun shots within 5 units of it show it is firing.
        Assert.Contains(Engine.objects, g => g.name.StartsWith("MachineGunShot") && Vector3.Distance(g.transform.position, spin.transform.position) < 5);

        spin.setCurrentHealth(0);
        play.wait(0.1f);
        Assert.Equal(0, play.count("SpinTurret"));
        play.wait(5);
        // It returns within 5 s.
        Assert.Equal(1, play.count("SpinTurret"));
    }

    [Fact]
    public void tractionOrbPullsInAndItsCoreHurts()
    {
        var play = new Play(withBot: false);
        Vector3 orb = play.find<TractionOrbController>("TractionOrb").transform.position;
        play.walkTo(new Vector3(17, 1, 3), new Vector3(16.4f, 1, 3));
        float distance = Vector3.Distance(play.player.transform.position, orb);
        play.wait(1);
        // With no input, the orb pulls the player more than 0.3 closer in 1 s.
        Assert.True(Vector3.Distance(play.player.transform.position, orb) < distance - 0.3f);
        Assert.True(play.until(() => Vector3.Distance(play.player.transform.position, orb) < 1, 10)); // in the core
        int health = play.player.getCurrentHealth();
        play.wait(0.02f);
        // Inside the core the player loses exactly 5 within 0.02 s.
        Assert.Equal(health - 5, play.player.getCurrentHealth());
    }

    [Fact]
    public void spikesHurtBySpeedKnockBackAndEndTheBoost()
    {
        var play = new Play(withBot: false);
        PlayerController player = play.player;
        play.walkTo(new Vector3(18, 1, -7), new Vector3(-16, 1, -7), new Vector3(-16, 1, 4), new Vector3(-12, 1, 4));
        int health = player.getCurrentHealth();
        play.press("Boost");
        play.press("Move", 0, 1);
        Assert.True(play.until(() => player.getCurrentHealth() < health, 2));
        // Spike damage is 15 plus the boosted speed of 12, so a loss of 27.
        Assert.Equal(health - (15 + 12), player.getCurrentHealth());
        // After running north, a negative z velocity shows the player was knocked back.
        Assert.True(player.getRigidBody().velocity.z < 0);
        play.wait(0.1f);
        // Hitting the spikes ends the boost, even though Boost is still held.
        Assert.Equal("Speed: 6", player.textCurrentSpeed.text);
    }

    [Fact]
    public void teleportersMoveThePlayerAndASeekingBotToTheOtherEnd()
    {
        var play = new Play();
        BottomTeleportController bottom = play.find<BottomTeleportController>("BottomTeleporter");
        play.walkTo(new Vector3(12, 1, -4));
        play.press("Move", -1, 0);
        // Walking west from (12, -4) reaches the bottom teleporter, which lifts the player to
        // height 7.
        Assert.True(play.until(() => play.player.transform.position.y == 7, 1));
        play.walkTo(new Vector3(20, 7, -4));
        play.wait(0.1f);
        // After the trip, the bottom teleporter shows this red tint.
        Assert.Equal(new Color(0.9f, 0f, 0.1f, 0.8f), bottom.GetComponent<Renderer>().material.color);
        // The bot follows the player up within 20 s.
        Assert.True(play.until(() => play.bot != null && play.bot.transform.position.y > 6, 20));
        TopTeleportController top = play.find<TopTeleportController>("TopTeleporter");
        play.walkTo(new Vector3(18, 7, -3));
        Assert.True(play.until(() => !top.used, 5));
        play.press("Move", 0, 1);
        // Once top.used clears, the top teleporter brings the player back below height 2.
        Assert.True(play.until(() => play.player.transform.position.y < 2, 1));
    }

    [Fact]
    public void breakableWallLosesHealthToBulletsBurstsAndStandsAgain()
    {
        var play = new Play(withBot: false);
        BreakableWallController wall = play.find<BreakableWallController>("BreakableWall");
        play.walkTo(new Vector3(18, 1, -7), new Vector3(5, 1, -7), new Vector3(5, 1, 4));
        play.press("Aim", 0, 1);
        play.press("Shoot");
        Assert.True(play.until(() => wall.getHealth() < 100, 3));
        // The first 10-damage shot takes the wall from 100 to 90.
        Assert.Equal(90, wall.getHealth());
        Assert.True(play.until(() => play.count("BreakableWall") == 0, 5));
        play.release("Shoot");
        play.wait(6.1f);
        // A new wall at full health stands 6.1 s after firing stops.
        Assert.Equal(100, play.find<BreakableWallController>("BreakableWall").getHealth());
    }

    [Fact]
    public void everyThirtySecondsBotWeaponsGainDamageThenSpeed()
    {
        var play = new Play();
        play.wait(29);
        Weapon weapon = play.bot.gunController.activeWeapon;
        Assert.Equal(0.5f, weapon.getBulletDamageModifier());
        play.wait(1);
        // Counting the constructor's 0.1 s, bot damage rises from 0.5 to 0.6 at 30 s.
        Assert.Equal(0.6f, weapon.getBulletDamageModifier());
        weapon.setBulletDamageModifier(1.5f);
        play.wait(30);
        Assert.Equal(1.5f, weapon.getBulletDamageModifier());
        // At 60 s the bullet speed rises to 1.1 instead, and the damage value set by hand stays as
        // it was.
        Assert.Equal(1.1f, weapon.getBulletSpeedModifier());
    }

    [Fact]
    public void hudShowsStatsDebugTextTogglesBarsFaceTheCamera()
    {
        var play = new Play();
        PlayerController player = play.player;
        Assert.Equal("Weapon: Machine Gun", player.textCurrentWeapon.text);
        Assert.Equal("Ammo: Unlimited", player.textWeaponAmmo.text);
        Assert.Equal("Speed: 6", player.textCurrentSpeed.text);
        Assert.Equal("Bullet Damage: 100%\nBullet Speed: 100%\nTime Between Shots: 100%\n", player.textPickupStats.text);
        Assert.Equal("100/100", player.textHealthBar.text);
        Assert.Equal(100, player.healthBar.slider.value);
        Assert.Equal(75, player.boostBar.slider.value);
        // The time-between-shots bar's maximum is the Machine Gun's 0.2 s.
        Assert.Equal(0.2f, player.timeBetweenShotsBar.slider.maxValue);

        play.press("EnableDebugText");
        play.press("Boost");
        player.setCurrentHealth(60);
        play.wait(0.1f);
        // With debug text toggled on, the speed text stays at 6 during the boost, while the health
        // text still updates.
        Assert.Equal("Speed: 6", player.textCurrentSpeed.text);
        Assert.Equal("60/100", player.textHealthBar.text);
        play.press("EnableDebugText");
        play.wait(0.1f);
        // The second press toggles it back, and the speed text shows 12.
        Assert.Equal("Speed: 12", player.textCurrentSpeed.text);

        Vector3 cameraForward = play.find<Camera>("MainCamera").transform.forward;
        // The bot's health bar faces the same way as the main camera.
        Assert.True(Vector3.Distance(play.bot.healthBar.transform.forward, cameraForward) < 0.001f);
        Assert.Equal(0.1f, play.find<UpperPlatformController>("UpperPlatform").GetComponent<Renderer>().material.color.a);
    }

    [Fact]
    public void changeLevelLoadsTheSceneAtTheSceneIndex()
    {
        var play = new Play();
        GameController before = play.find<GameController>("GameController");
        Assert.Equal(1, before.sceneIndex);
        play.press("ChangeLevel");
        play.wait(0.1f);
        // Once its scene is unloaded, the old controller compares equal to null, as destroyed
        // Unity objects do.
        Assert.True(before == null);
        // ChangeLevel moves from scene index 1 to scene index 0, and a player is spawned there.
        Assert.Equal(0, play.find<GameController>("GameController").sceneIndex);
        Assert.NotNull(play.player);
    }
}
