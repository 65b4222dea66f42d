/*
 * Checks the branches the gameplay tests rely on: which side a bullet hurts, what stops a bullet,
 * how a respawn point is picked, where pickups cap, how special weapons and hazards deal damage,
 * and how bots and the mini-gun behave. The shot helper places a 10-damage machine-gun bullet
 * right on a target, so one hit can be checked without aiming. Results are read after a short wait
 * so that frames have run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, where a branch can go wrong
public class RuleTests
{
    // A still machine-gun shot of 10 damage from that owner, put where it overlaps the target
    static MachineGunShotController shot(Play play, string owner, Vector3 at)
    {
        MachineGunShotController s = Object.Instantiate(play.find<PrefabLoader>("GameController").bullet, at, Quaternion.identity);
        // Damage and owner are set before any frame runs, so the first overlap already uses them.
        s.setBulletDamage(10);
        s.setBulletOwner(owner);
        return s;
    }

    [Fact]
    public void bulletsSpareTheirOwnersSideAndStopAtLitLasersGroundAndWalls()
    {
        var play = new Play();
        play.wait(2); // the turrets have risen and the player is no longer safe from spawning
        BotController bot = play.bot;
        EnemyTurretController turret = play.find<EnemyTurretController>("Turret");
        SpinTurretController spin = play.find<SpinTurretController>("SpinTurret");
        PlayerController player = play.player;
        shot(play, "Bot", bot.transform.position);
        shot(play, "Turret", turret.transform.position);
        shot(play, "Turret", spin.transform.position);
        shot(play, "Player", player.transform.position);
        play.wait(0.04f);
        // Each shot belongs to the target's own side, so everyone keeps their starting health: 80
        // for the bot and 100 for the rest.
        Assert.Equal(new[] { 80, 100, 100, 100 }, new[] { bot.getCurrentHealth(), turret.getCurrentHealth(), spin.getCurrentHealth(), player.getCurrentHealth() });
        shot(play, "Player", bot.transform.position);
        shot(play, "Bot", turret.transform.position);
        shot(play, "Bot", spin.transform.position);
        shot(play, "Turret", player.transform.position);
        play.wait(0.04f);
        // Each target now takes 10 from the other side, and Bot and Turret shots count as
        // different sides.
        Assert.Equal(new[] { 70, 90, 90, 90 }, new[] { bot.getCurrentHealth(), turret.getCurrentHealth(), spin.getCurrentHealth(), player.getCurrentHealth() });

        // These shots sit at the laser wall, at a wall and below the ground, and each one is
        // removed.
        MachineGunShotController[] stopped = { shot(play, "Player", new Vector3(-6, 1, 10)), shot(play, "Player", new Vector3(0, 1, 10)), shot(play, "Player", new Vector3(-16, -0.5f, 0)) };
        play.wait(0.04f);
        Assert.All(stopped, s => Assert.True(s == null));
        play.wait(3); // the laser wall is off from 4 s to 12 s
        MachineGunShotController passes = shot(play, "Player", new Vector3(-6, 1, 10));
        play.wait(0.04f);
        // With the laser off, the shot at the laser wall's spot survives.
        Assert.True(passes != null);
    }

    [Fact]
    public void respawnPointsWatchedBySomeoneAreSkipped()
    {
        var play = new Play();
        ObjectSpawner spawner = play.find<ObjectSpawner>("SpawnManager");
        GameObject[] points = GameObject.FindGameObjectsWithTag("RespawnPoint");
        Vector3[] watched = { play.player.transform.position, new Vector3(18, 1, 18) }; // the player's and the bot's spawn
        // Twenty draws all avoid both occupied points.
        for (int i = 0; i < 20; i++) Assert.DoesNotContain(spawner.getRespawnPointPosition(points), watched);

        foreach (GameObject point in points) Object.Instantiate(spawner.bot, point.transform.position, Quaternion.identity);
        play.wait(0.04f);
        // With a bot on every point, the pick still returns one of them.
        Assert.Contains(spawner.getRespawnPointPosition(points), points.Select(p => p.transform.position)); // all watched: one of them
    }

    [Fact]
    public void permanentPickupsStopAtTheirCaps()
    {
        var play = new Play(withBot: false);
        PlayerController player = play.player;
        int[] maxHealth = new int[3], speed = new int[3];
        for (int i = 0; i < 3; i++)
        {
            play.until(() => play.find<SpeedPickup>("SpeedPickup").isReadyForPickup());
            // Each round walks over the pickups at x -8 and then x -4.
            play.walkTo(new Vector3(18, 1, -7), new Vector3(-8, 1, -7), new Vector3(-8, 1, -4), new Vector3(-8, 1, -7),
                new Vector3(-4, 1, -7), new Vector3(-4, 1, -4), new Vector3(-4, 1, -7));
            maxHealth[i] = player.getCurrentMaxHealth();
            speed[i] = player.getCurrentSpeed();
        }
        Assert.Equal(new[] { 125, 150, 150 }, maxHealth);
        // Max health rises by 25 and speed by 1 each round, stopping at caps of 150 and 8.
        Assert.Equal(new[] { 7, 8, 8 }, speed);

        player.setCurrentHealth(140);
        play.walkTo(new Vector3(-12, 1, -7), new Vector3(-12, 1, -4), new Vector3(-12, 1, -7));
        // A heal of 20 from 140 stops at the max health of 150.
        Assert.Equal(150, player.getCurrentHealth());
        play.walkTo(new Vector3(0, 1, -7), new Vector3(0, 1, -4), new Vector3(0, 1, -7));
        // The temporary +3 still applies above the permanent cap, taking 8 to 11, and after 10 s
        // speed falls back to 8.
        Assert.Equal(11, player.getCurrentSpeed());
        play.wait(10);
        Assert.Equal(8, player.getCurrentSpeed());
    }

    [Fact]
    public void droppedPickupsStopAtTheirCaps()
    {
        var play = new Play(withBot: false);
        PlayerController player = play.player;
        WeaponController gun = player.gunController;
        PrefabLoader loader = play.find<PrefabLoader>("GameController");
        gun.setBulletDamageModifier(0.45f);
        gun.setBulletSpeedModifier(0.45f);
        gun.setTimeBetweenShotsModifier(0.22f);
        player.setCurrentMaxHealth(195);
        for (int i = 0; i < 2; i++)
        {
            Vector3 at = player.transform.position;
            Object.Instantiate(loader.bulletDamage, at, Quaternion.identity);
            Object.Instantiate(loader.bulletSpeed, at, Quaternion.identity);
            Object.Instantiate(loader.timeBetweenShots, at, Quaternion.identity);
            Object.Instantiate(loader.scrapHealth, at, Quaternion.identity);
            play.wait(0.1f);
        }
        Assert.Equal(1.55f, gun.getBulletDamageModifier(), 3);
        Assert.Equal(1.55f, gun.getBulletSpeedModifier(), 3);
        Assert.Equal(0.73f, gun.getTimeBetweenShotsModifier(), 3);
        Assert.Equal(200, player.getCurrentMaxHealth());
        // With each value set near its cap, only the first round of drops is taken; one of each of
        // the second round's four drops is left lying.
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { play.count("BulletDamage"), play.count("BulletSpeed"), play.count("TimeBetweenShots"), play.count("ScrapHealth") });
    }

    [Fact]
    public void railgunGoesThroughWhatItHits()
    {
        var play = new Play();
        BotController bot = play.bot;
        // Index 2 is the Railgun.
        play.take(2);
        play.until(() => Vector3.Distance(bot.transform.position, play.player.transform.position) < 12);
        Vector3 d = (bot.transform.position - play.player.transform.position).normalized;
        play.press("Aim", d.x, d.z);
        play.wait(0.3f);
        play.press("Shoot");
        Assert.True(play.until(() => bot.getCurrentHealth() < 80, 2));
        play.release("Shoot");
        // The Railgun deals 25, taking the bot from 80 to 55.
        Assert.Equal(55, bot.getCurrentHealth());
        // The railgun shot is still present after the hit.
        Assert.Equal(1, play.count("RailGunShot"));

    }

    [Fact]
    public void mineBurstsShieldWipesBulletsAndCannonBlowsUpAround()
    {
        var play = new Play(withBot: false);
        // Index 3 is the Mine Layer.
        play.take(3);
        play.press("Shoot");
        play.wait(0.04f);
        play.release("Shoot");
        GameObject mine = Engine.objects.Single(g => g.name.StartsWith("Mine("));
        Vector3 at = mine.transform.position;
        Assert.True(play.until(() => mine == null, 1.1f));
        // The mine bursts within 1.1 s into 12 machine-gun shots lying within 1 of where it sat.
        Assert.Equal(12, Engine.objects.Count(g => g.name.StartsWith("MachineGunShot") && Vector3.Distance(g.transform.position, at) < 1));

        // Index 4 is the Shield.
        play.take(4);
        play.press("Shoot");
        play.wait(0.1f);
        play.release("Shoot");
        Transform shield = Engine.objects.Single(g => g.name.StartsWith("PushBackShot")).transform;
        MachineGunShotController bullet = shot(play, "Bot", shield.position);
        play.wait(0.04f);
        // An enemy shot placed on the shield is removed.
        Assert.True(bullet == null);

        // Index 5 is the Cannon.
        play.take(5);
        SpinTurretController spin = play.find<SpinTurretController>("SpinTurret");
        Vector3 d = (spin.transform.position - play.player.transform.position).normalized;
        play.press("Aim", d.x, d.z);
        play.wait(0.3f);
        int health = spin.getCurrentHealth();
        play.press("Shoot");
        Assert.True(play.until(() => spin.getCurrentHealth() < health, 2));
        play.release("Shoot");
        Assert.Equal(health - 50, spin.getCurrentHealth());
        // A cannon hit takes 50 from the spin turret and leaves 75 particles.
        Assert.Equal(75, play.count("GenericParticle"));
    }

    [Fact]
    public void laserWallHurtsOnlyWhileOnAndWallEdgeAlways()
    {
        var play = new Play(withBot: false);
        laserWallController laser = play.find<laserWallController>("LaserWall");
        PlayerController player = play.player;
        // A high max health lets the player survive repeated laser damage through the whole cycle.
        player.setCurrentMaxHealth(10000);
        player.setCurrentHealth(10000);
        play.walkTo(new Vector3(18, 1, -7), new Vector3(-10, 1, -7), new Vector3(-10, 1, 10), new Vector3(-6, 1, 10));
        Assert.True(play.until(() => laser.isOn, 12));
        int health = player.getCurrentHealth();
        play.wait(1);
        // The laser deals 100 a second while it is on.
        Assert.Equal(health - 100, player.getCurrentHealth());
        play.wait(3.1f); // on for 4 s
        Assert.False(laser.isOn);
        health = player.getCurrentHealth();
        play.wait(7.8f); // off for 8 s
        Assert.Equal(health, player.getCurrentHealth());
        play.wait(0.3f);
        // It comes back on after about 8 s off.
        Assert.True(laser.isOn);

        play.walkTo(new Vector3(0, 1, 10.6f));
        health = player.getCurrentHealth();
        play.wait(1);
        // At z 10.6 the player stands at the wall's edge, which deals 50 a second.
        Assert.Equal(health - 50, player.getCurrentHealth());
    }

    [Fact]
    public void leavingTheArenaKillsPlayersAndBotsAndRemovesTheRest()
    {
        var play = new Play();
        MachineGunShotController outgoing = shot(play, "Player", new Vector3(0, 1, 24));
        outgoing.setBulletSpeed(10);
        play.bot.transform.position = new Vector3(0, 1, 30);
        play.press("Move", 0, -1);
        play.wait(1.5f);
        // Within 1.5 s the shot moving north at speed 10 from z 24 leaves the arena and is
        // removed.
        Assert.True(outgoing == null);
        Assert.Null(play.player);
        Assert.Equal(0, play.count("Bot(Clone)"));
        // The player runs off to the south and dies, and its life of over 1 s is recorded.
        Assert.True(play.find<GameController>("GameController").gameManagerTimer.previousplayerTime > 1);
    }

    [Fact]
    public void proximityMineBurstsIntoTwentyFiveShotsWhenSomeoneComesNear()
    {
        var play = new Play(withBot: false);
        ProximityMineController mine = play.find<ProximityMineController>("ProximityMine");
        play.walkTo(new Vector3(18, 1, -7), new Vector3(-6, 1, -7), new Vector3(-6, 1, 0));
        play.wait(2);
        // The mine does not go off while the player waits nearby for 2 s.
        Assert.True(mine != null);
        play.press("Move", 0, 1);
        Assert.True(play.until(() => mine == null, 1));
        // Moving north sets it off, and it bursts into 25 shots at its own spot.
        Assert.Equal(25, Engine.objects.Count(g => g.name.StartsWith("MachineGunShot") && Vector3.Distance(g.transform.position, new Vector3(-6, 1.5f, 3)) < 0.5f));
    }

    [Fact]
    public void botRegroupsWhenThereIsNoPlayer()
    {
        var play = new Play();
        play.player.setCurrentHealth(0);
        play.wait(0.1f);
        Transform bot = play.bot.transform;
        float distance = new Vector3(bot.position.x, 0, bot.position.z).magnitude;
        play.wait(1);
        // With no player, the bot moves 3.4 to 3.6 units a second closer to the arena's centre.
        Assert.InRange(distance - new Vector3(bot.position.x, 0, bot.position.z).magnitude, 3.4f, 3.6f);
    }

    [Fact]
    public void miniGunFiresFasterAsItKeepsFiring()
    {
        var play = new Play(withBot: false);
        TurretGunController gun = play.find<EnemyTurretController>("Turret").gunController;
        MiniGun miniGun = gun.GetComponent<MiniGun>();
        // The owner is set to Turret so that its shots hurt the player.
        miniGun.setWeaponOwner("Turret");
        gun.weapon = miniGun;
        play.walkTo(new Vector3(20, 1, -7), new Vector3(20, 1, 14), new Vector3(4, 1, 14));
        var waits = new System.Collections.Generic.List<float>();
        float previous = miniGun.getTimeToNextShot();
        int ammo = miniGun.getCurrentAmmo();
        play.until(() =>
        {
            float next = miniGun.getTimeToNextShot();
            if (next > previous) waits.Add(next); // a shot was fired
            previous = next;
            return waits.Count == 4;
        }, 3);
        Assert.Equal(4, waits.Count);
        // Each new wait time is shorter than the last, so shots come faster the longer it fires.
        Assert.True(waits[0] > waits[1] && waits[1] > waits[2] && waits[2] > waits[3]);
        // Each of the four shots costs one round of ammo.
        Assert.Equal(ammo - 4, miniGun.getCurrentAmmo());
    }
}
