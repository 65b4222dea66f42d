/*
 * Builds the level, then turns each input line into input actions, simulated time or printed
 * state. Blank lines and lines whose first word starts with # are skipped, and any line that play
 * rejects is echoed back as unknown.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/*
 * The start: builds the level, then plays it from typed lines on standard input (see README.md).
 */
public static class Program
{
    public static void Main()
    {
        Level.start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces give no empty words, so "press   Shoot" still has two words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            if (!play(words)) Console.WriteLine("unknown command: " + line);
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" reads as 0.5 whatever the machine's locale; a word that is not a
    /// number gives null.
    /// </summary>
    static float? number(string word) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : null;

    // Plays one command; false when it is not one of them
    static bool play(string[] words)
    {
        switch (words[0])
        {
            // The four-word form is tried first, so "press Aim 1 0" sends the Vector2 (1, 0). A
            // three-word press, or one with a non-numeric value, matches no case and is reported
            // as unknown.
            case "press" when words.Length == 4 && number(words[2]) is float x && number(words[3]) is float y:
                Engine.perform(words[1], new Vector2(x, y));
                return true;
            case "press" when words.Length == 2:
                Engine.perform(words[1]);
                return true;
            case "release" when words.Length == 2:
                Engine.cancel(words[1]);
                return true;
            // Engine.run rounds seconds / 0.02: "wait 1" runs 50 frames, while "wait 0.01" rounds
            // 0.5 to even and runs none.
            case "wait" when words.Length == 2 && number(words[1]) is float seconds:
                Engine.run(seconds);
                return true;
            case "hud":
                hud();
                return true;
            case "scene":
                scene();
                return true;
            default:
                return false;
        }
    }

    static void hud()
    {
        GameManagerTimer timer = Level.find<GameController>("GameController").gameManagerTimer;
        Console.WriteLine(timer.textCurrentTime.text + " | " + timer.textPreviousTime.text + " | " + timer.textLongestTime.text);
        PlayerController p = Level.player;
        if (p == null)
        {
            Console.WriteLine("(no player: waiting to respawn)");
            return;
        }
        Console.WriteLine(p.textCurrentWeapon.text + " | " + p.textWeaponAmmo.text + " | " + p.textCurrentSpeed.text);
        Console.WriteLine(p.textPickupStats.text.TrimEnd('\n').Replace("\n", " | "));
        Console.WriteLine("Health " + p.textHealthBar.text + " (bar " + p.healthBar.slider.value + "/" + p.healthBar.slider.maxValue + ")"
            + " | Boost " + Math.Round(p.boostBar.slider.value, 1) + "/" + p.boostBar.slider.maxValue
            + " | Next shot " + Math.Round(p.timeBetweenShotsBar.slider.value, 2) + "/" + p.timeBetweenShotsBar.slider.maxValue);
    }

    static void scene()
    {
        // Only live, active and tagged objects are listed, which leaves out the Untagged helpers
        // Level makes, such as boundaries and fire points.
        foreach (GameObject g in Engine.objects.Where(g => g.tag != "Untagged"))
        {
            ActiveObject active = g.GetComponent<ActiveObject>();
            Console.WriteLine(g.name + " [" + g.tag + "] at " + g.transform.position + (active != null ? " health " + active.getCurrentHealth() : ""));
        }
    }
}
