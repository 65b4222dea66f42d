using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/*
 * Plays the example's level as its start does: typed input through the stand-in's input and frame loop.
 */
public class Play
{
    // Without the bot, for a job that it would get in the way of
    public Play(bool withBot = true)
    {
        Engine.log = TextWriter.Null;
        Level.start();
        wait(0.1f); // past the player's short move delay after it spawns
        if (!withBot) UnityEngine.Object.Destroy(bot.gameObject);
    }

    public PlayerController player => Level.player;
    public BotController bot => Level.find<BotController>("Bot");
    public T find<T>(string tag) where T : Component => Level.find<T>(tag);

    public void wait(float seconds) => Engine.run(seconds);
    public void press(string action) => Engine.perform(action);
    public void press(string action, float x, float y) => Engine.perform(action, new Vector2(x, y));
    public void release(string action) => Engine.cancel(action);

    // Runs frames until the condition holds; false if it did not within the time
    public bool until(Func<bool> condition, float seconds = 10)
    {
        // One check per fixed step: 10 s at 0.02 s is 500 frames, then a last check.
        for (int i = 0; i < seconds / Time.fixedDeltaTime; i++)
        {
            if (condition()) return true;
            Engine.frame();
        }
        return condition();
    }

    // Steers the Move stick toward each point in turn, slowing near it, then lets go
    public void walkTo(params Vector3[] points)
    {
        foreach (Vector3 point in points)
        {
            until(() =>
            {
                Vector3 d = point - player.transform.position;
                d.y = 0;
                // Within 5 cm counts as reached, since the stick cannot stop exactly on a point.
                if (d.magnitude < 0.05f) return true;
                // Full stick beyond 0.6 away, scaled down inside it: 0.3 away gives half stick.
                Vector3 stick = d.magnitude > 0.6f ? d.normalized : d / 0.6f;
                press("Move", stick.x, stick.z);
                return false;
            });
        }
        release("Move");
        wait(0.2f);
    }

    // Walks over the weapon pickup of that index once it is ready, then changes to that weapon
    public void take(int weaponIndex)
    {
        WeaponPickup pickup = Engine.objects.Select(g => g.GetComponent<WeaponPickup>()).First(w => w != null && w.weaponIndex == weaponIndex);
        until(() => pickup.isReadyForPickup());
        Vector3 at = pickup.transform.position;
        // From 3 units south, across the pickup and back, so it is crossed whatever its size.
        walkTo(at + new Vector3(0, 0, -3), at, at + new Vector3(0, 0, -3));
        WeaponController gun = player.gunController;
        // Presses ChangeWeapon until the taken weapon is current, giving up after 1 s.
        until(() =>
        {
            if (gun.currentWeapon == gun.inventory[weaponIndex]) return true;
            press("ChangeWeapon");
            return false;
        }, 1);
    }

    // Objects of that name and their copies
    public int count(string name) => Engine.objects.Count(g => g.name == name || g.name.StartsWith(name + "("));
}
