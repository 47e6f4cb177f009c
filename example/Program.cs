/*
 * Drives the game from the console: Main builds the chosen scene through Scenes.Build, then turns
 * each input line into a call on Host (keys, contacts), on Scenes (lookups, waiting) or on a found
 * object. After each wait it prints one or more lines per object of interest. An ArgumentException
 * from a command (an unknown command, key or object name) is printed and the loop reads on. The
 * heard map carries each AudioSource's play count from one print to the next, so each print lists
 * only the sounds started since the previous one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: builds a scene (brawl, race or snowball), then reads commands from
/// standard input, one a line: press KEY, release KEY, touch A B, part A B, send NAME METHOD,
/// place NAME X Y Z (what the engine's physics would do to a body), wait SECONDS (runs frames,
/// then prints the scene's state). An optional second argument seeds the random numbers.
/// </summary>
public static class Program
{
    /// <summary>
    /// Last playCount seen for each AudioSource. A source not yet in the map reads as 0, so on the
    /// first print every sound played so far is listed once.
    /// </summary>
    static readonly Dictionary<AudioSource, int> heard = new Dictionary<AudioSource, int>();

    public static void Main(string[] args)
    {
        // Seeding before Build means every random number, from the scene's first frame on, comes
        // from the seeded generator, so the same seed and input give the same run.
        if (args.Length > 1) UnityEngine.Random.InitState(int.Parse(args[1]));
        // Build sits outside the try below, so an unknown scene name ends the program with its
        // ArgumentException instead of printing it.
        Scenes.Build(args.Length > 0 ? args[0] : "brawl");
        // Reads until end of input, where ReadLine gives null.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try { Run(line); }
            catch (ArgumentException e) { Console.WriteLine(e.Message); }
        }
    }

    static void Run(string line)
    {
        // Splits on whitespace but keeps a double-quoted run as one word without its quotes, so
        // names with spaces work: touch "P1 Feet" Ground gives touch, P1 Feet and Ground.
        string[] w = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        // A blank line gives no words, so FirstOrDefault yields null and the null case skips it.
        switch (w.FirstOrDefault())
        {
            // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
            // KeyCode, which Main prints.
            case "press": Host.Press(Enum.Parse<KeyCode>(w[1])); break;
            case "release": Host.Release(Enum.Parse<KeyCode>(w[1])); break;
            case "touch": Host.Touch(Scenes.Col(w[1]), Scenes.Col(w[2])); break;
            case "part": Host.Part(Scenes.Col(w[1]), Scenes.Col(w[2])); break;
            case "send": Scenes.Find(w[1]).SendMessage(w[2]); break;
            // Sets the position outright and leaves any velocity as it is.
            case "place": Scenes.Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
            // Scenes.Wait rounds to whole 1/60 s frames, so wait 0.5 runs 30 frames before the
            // state is printed.
            case "wait": Scenes.Wait(Number(w[1])); Print(); break;
            case null: break;
            default: throw new ArgumentException("unknown command: " + line);
        }
    }

    /// <summary>
    /// The invariant culture makes 0.5 parse the same under any system locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Print()
    {
        Console.WriteLine(FormattableString.Invariant($"-- time {Time.time:0.00}, time scale {Time.timeScale}, scene {SceneManager.GetActiveScene().buildIndex}"));
        // Print reads a copy of the scene list, and the Count calls below reuse it, so all lines
        // of one print describe the same set of objects.
        GameObject[] scene = Host.Objects;
        var played = new List<string>();
        foreach (GameObject go in scene)
        {
            // Each line starts with the name and position, plus the velocity when there is a
            // Rigidbody. An object with several of the components checked below prints one line
            // for each.
            string moving = go.name + ": at " + go.transform.position + (go.GetComponent<Rigidbody>() is Rigidbody body ? ", velocity " + body.velocity : "");
            string anim = ", animation " + go.GetComponentInChildren<Animator>()?.state;
            if (go.GetComponent<PlayerController>() is PlayerController pc)
                Console.WriteLine(moving + $", health {pc.currentHealth}" + anim + $", facing {pc.GetDirection()}, blocking {pc.IsBlocking()}, ducking {pc.IsDucking()}, in air {pc.IsInAir()}, over {pc.isOver}, hurtbox at {pc.GetComponentInChildren<HurtBox>().transform.position} scale {pc.GetComponentInChildren<HurtBox>().transform.localScale}");
            if (go.GetComponent<PlayerControllerAW>() is PlayerControllerAW aw)
                Console.WriteLine(moving + $", health {aw.GetHealth()}" + anim + $", invincible {aw.isInvincible}, over {aw.isOver}, collider {go.GetComponent<BoxCollider>().size}, hurtbox scale {aw.GetComponentInChildren<HurtboxAW>().transform.localScale}, shown {aw.body.GetComponent<SkinnedMeshRenderer>().enabled}");
            if (go.GetComponent<PlayerControllerSF>() is PlayerControllerSF sf)
            {
                Inventory inventory = sf.GetComponentInChildren<Inventory>();
                Console.WriteLine(moving + $", health {sf.currentHealth}" + anim + $", speed {sf.speed}, self-damage {sf.selfDamage}, in air {sf.HaveJumped()}, snowballs {inventory.currentSnowballs}, icons {new[] { inventory.fi.img1, inventory.fi.img2, inventory.fi.img3 }.Count(i => i.enabled)}");
            }
            // Rotation is shown for hitboxes, crates, arrows and objects named as shove copies.
            if (go.GetComponent<HitBox>() || go.GetComponent<Crate>() || go.name == "Shove(Clone)" || go.GetComponent<ArrowIndicator>())
                Console.WriteLine(moving + ", rotation " + go.transform.rotation);
            if (go.GetComponent<HealthBar>() is HealthBar bar)
                Console.WriteLine($"{go.name}: {bar.slider.value} of {bar.slider.maxValue}, colour {bar.fill.color}");
            if (go.GetComponent<ShoveCooldown>() is ShoveCooldown energy)
                Console.WriteLine(FormattableString.Invariant($"{go.name}: {energy.slider.value:0.##} of {energy.slider.maxValue}"));
            if (go.GetComponent<Canvas>() is Canvas canvas)
                Console.WriteLine($"{go.name}: {(canvas.enabled ? "shown" : "hidden")}");
            if (go.GetComponent<SnowPile>() is SnowPile pile)
                Console.WriteLine($"{go.name}: {pile.snowBalls} snowballs left");
            if (go.GetComponent<ScrollScript>())
                Console.WriteLine($"{go.name}: texture offset {go.GetComponent<Renderer>().material.mainTextureOffset}");
            // Obstacle names are de-duplicated, so several copies of one hazard show its name
            // once, while the count before them still counts each copy. Both tree kinds are
            // summed.
            if (go.GetComponent<ObstacleSpawner>() is ObstacleSpawner spawner)
                Console.WriteLine($"obstacle speed {spawner.Speed}, obstacles {Count<Obstacle>(scene)} ({string.Join(", ", scene.Where(o => o.GetComponent<Obstacle>()).Select(o => o.name).Distinct())}), trees {Count<TreeAW>(scene) + Count<TreeAW2>(scene)}, snow piles {Count<SnowPileAW>(scene)}");
            if (go.GetComponent<AudioSource>() is AudioSource sound)
            {
                heard.TryGetValue(sound, out int before);
                // A source counts as played when its play count has grown since the last print. A
                // sound started and stopped between two waits is still listed, and one left
                // playing from before is not.
                if (sound.playCount > before) played.Add(go.name);
                heard[sound] = sound.playCount;
                // Only sources whose names end in Music or Jingle report whether they are still
                // playing.
                if (go.name.EndsWith("Music") || go.name.EndsWith("Jingle"))
                    Console.WriteLine($"{go.name}: {(sound.isPlaying ? "playing" : "stopped")}");
            }
        }
        Console.WriteLine("sounds played: " + string.Join(", ", played));
    }

    /// <summary>
    /// Counts objects on which GetComponent of T gives a component that converts to true.
    /// </summary>
    static int Count<T>(GameObject[] scene) where T : Component => scene.Count(go => go.GetComponent<T>());
}
