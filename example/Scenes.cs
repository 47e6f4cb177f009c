/*
 * Builds each of the three scenes in code and gives Program its ways to step time and find
 * objects. Build picks a scene function; each starts with Host.Reset to empty the world. It then
 * makes objects through small helpers (Obj, Solid, Trigger, Sound, Screen, Bar, Energy, Loader)
 * and fills in the public fields the game's scripts read. Objects meant for copying come from
 * Host.Prefab and stay out of the scene. After the scene is built, both players' feet are set
 * touching the ground and one frame is stepped, so every Start has run before the first command.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The three scenes, built in code as the engine's scene files would hold them: plain objects
/// and fields, no art.
/// </summary>
public static class Scenes
{
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "brawl": Brawl(); break;
            case "race": Race(); break;
            case "snowball": Snowball(); break;
            default: throw new ArgumentException("no scene " + scene + " (brawl, race, snowball)");
        }
        // Each scene names its feet P1 Feet and P2 Feet, so this works for all three. The feet are
        // triggers, so this sends OnTriggerEnter both ways and the players start grounded before
        // any Start runs.
        foreach (string player in new[] { "P1 Feet", "P2 Feet" }) Host.Touch(Col(player), Col("Ground"));
        // The scene's first frame runs every Start.
        Host.Step(1f / 60);
    }

    /// <summary>Runs frames of 1/60 s for that long.</summary>
    public static void Wait(float seconds)
    {
        // Math.Round rounds halves to even: 0.025 s is 1.5 frames and runs 2, 1/120 s is 0.5 and
        // runs none, and 1 s runs 60.
        for (int i = 0; i < Math.Round(seconds * 60); i++) Host.Step(1f / 60);
    }

    /// <summary>
    /// Finds by name through Find, so a missing name throws there before GetComponent is reached.
    /// </summary>
    public static Collider Col(string name) => Find(name).GetComponent<Collider>();

    /// <summary>
    /// A missing name becomes an ArgumentException, which Main prints before reading the next
    /// command.
    /// </summary>
    public static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

    static void Brawl()
    {
        Host.Reset();
        // Reset has already emptied the scene, so this only sets the active build index: Print
        // reports scene 2 for the brawl, while the other scenes keep the 0 that Reset set.
        SceneManager.LoadScene(2);
        // Ground and crate are tagged Platform and Crate, the two tags Sides reacts to.
        Solid(Obj("Ground", null, "Platform"));
        GameObject box = Solid(Obj("Crate", null, "Crate"));
        box.AddComponent<Rigidbody>();
        Crate crate = box.AddComponent<Crate>();
        crate.cratePunchedSound = Sound("Crate Punched Sound");
        crate.crateKickedSound = Sound("Crate Kicked Sound");
        // Placed at x 6, right of both fighters, who start at x -3 and 3.
        box.transform.position = new Vector3(6, 0.5f, 0);
        // Punch and kick are trigger prefabs with a HitBox. They stay out of the scene, so they
        // only show in Print once copied in.
        GameObject punch = Trigger(Host.Prefab("Punch"));
        punch.AddComponent<HitBox>();
        GameObject kick = Trigger(Host.Prefab("Kick"));
        kick.AddComponent<HitBox>();
        Winner winner = Obj("Winner").AddComponent<Winner>();
        winner.p1WinScreen = Screen("P1 Win Screen");
        winner.p2WinScreen = Screen("P2 Win Screen");
        LevelLoader loader = Loader();
        // Both win buttons and both fighters share this one LevelLoader.
        Obj("P1 Wins Button").AddComponent<Player1Wins>().levelLoader = loader;
        Obj("P2 Wins Button").AddComponent<Player2Wins>().levelLoader = loader;
        Canvas pause = Screen("Pause Menu");
        // Key order is up, down, left, right, punch, kick, block, pause. Player 2 gets
        // KeyCode.None for pause, so only player 1 has a pause key.
        winner.player1 = Fighter(1, -3, new[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.F, KeyCode.G, KeyCode.H, KeyCode.Escape }, punch, kick, winner, loader, pause);
        winner.player2 = Fighter(2, 3, new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.K, KeyCode.L, KeyCode.J, KeyCode.None }, punch, kick, winner, loader, pause);
        AudioTest test = Obj("AudioTest").AddComponent<AudioTest>();
        test.jump = Sound("Test Jump Sound");
        test.duck = Sound("Test Duck Sound");
        test.shoved = Sound("Test Shoved Sound");
        test.hitWall = Sound("Test Hit Wall Sound");
        test.land = Sound("Test Land Sound");
        GameObject music = Obj("Music");
        BackgorundMusic background = music.AddComponent<BackgorundMusic>();
        background.bm = music.AddComponent<AudioSource>();
        background.bm.Play(); // plays on load, as the engine's AudioSource does
    }

    // keys: up, down, left, right, punch, kick, block, pause
    static PlayerController Fighter(int n, float x, KeyCode[] keys, GameObject punch, GameObject kick, Winner winner, LevelLoader loader, Canvas pause)
    {
        // The player is a solid body with a Rigidbody. Its hurtbox, feet, model and side sensors
        // are children, so GetComponentInChildren on the player finds them.
        GameObject player = Solid(Obj("Player " + n));
        player.AddComponent<Rigidbody>();
        PlayerController pc = player.AddComponent<PlayerController>();
        HealthBar bar = Bar("P" + n + " HealthBar");
        HurtBox hurt = Trigger(Obj("P" + n + " HurtBox", player)).AddComponent<HurtBox>();
        hurt.healthBar = bar;
        hurt.winner = winner;
        hurt.punchsound = Sound("P" + n + " Punched Sound");
        hurt.kicksound = Sound("P" + n + " Kicked Sound");
        Trigger(Obj("P" + n + " Feet", player)).AddComponent<Feet>();
        Obj("P" + n + " Model", player).AddComponent<Animator>();
        Trigger(Obj("P" + n + " Right", player)).AddComponent<Sides>();
        Trigger(Obj("P" + n + " Left", player)).AddComponent<Sides>();
        (pc.upKey, pc.downKey, pc.leftKey, pc.rightKey, pc.punchKey, pc.kickKey, pc.blockKey, pc.pauseKey) =
            (keys[0], keys[1], keys[2], keys[3], keys[4], keys[5], keys[6], keys[7]);
        // The enemy is the other player's object name: n 1 gives Player 2 and n 2 gives Player 1.
        pc.enemyName = "Player " + (3 - n);
        pc.punch = punch;
        pc.kick = kick;
        // Player 1 gets attack layer 9 and player 2 gets 10.
        pc.attackLayer = 8 + n;
        pc.healthBar = bar;
        pc.winner = winner;
        pc.levelLoader = loader;
        pc.jumpsound = Sound("P" + n + " Jump Sound");
        pc.jumpTime = 0.3f;
        pc.pauseMenu = pause;
        // Positioned after all children are attached: x -3 or 3, one unit up.
        player.transform.position = new Vector3(x, 1, 0);
        return pc;
    }

    static void Race()
    {
        Host.Reset();
        GameObject ground = Solid(Obj("Ground", null, "Platform"));
        // The Renderer gives the ground the material whose texture offset ScrollScript changes and
        // Print reports.
        ground.AddComponent<Renderer>();
        LevelLoader loader = Loader();
        Canvas pause = Screen("Pause Menu");
        WinnerAW winner = Obj("WinnerAW").AddComponent<WinnerAW>();
        winner.p1WinScreen = Screen("P1 Win Screen");
        winner.p2WinScreen = Screen("P2 Win Screen");
        // The names end in Jingle and Music, which is what makes Print report whether these two
        // are playing.
        winner.winningJingle = Sound("Winning Jingle");
        winner.Skiing = Sound("Skiing Music");
        GameObject shove = Trigger(Host.Prefab("Shove"));
        // Key order is up, down, left, right, jump, duck, shove, pause. Again only player 1 has a
        // pause key.
        PlayerControllerAW p1 = Skier(1, -3, new[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.Q, KeyCode.E, KeyCode.F, KeyCode.Escape }, shove, winner, loader, pause);
        PlayerControllerAW p2 = Skier(2, 3, new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.I, KeyCode.O, KeyCode.P, KeyCode.None }, shove, winner, loader, pause);
        (p1.opponent, p2.opponent) = (p2.gameObject, p1.gameObject);
        p1.GetComponentInChildren<HurtboxAW>().opponent = p2.gameObject;
        p2.GetComponentInChildren<HurtboxAW>().opponent = p1.gameObject;
        (winner.player1, winner.player2) = (p1, p2);
        ScrollScript scroll = ground.AddComponent<ScrollScript>();
        scroll.speed = 0.5f;
        scroll.player1 = p1;
        // Each arrow follows one player.
        Obj("P1 Arrow").AddComponent<ArrowIndicator>().player = p1.gameObject;
        Obj("P2 Arrow").AddComponent<ArrowIndicator>().player = p2.gameObject;

        GameObject environment = Obj("EnviromentSpawner");
        ScrollingTreesNSnow trees = environment.AddComponent<ScrollingTreesNSnow>();
        // Both tree prefabs are triggers tagged Tree. Print counts their live copies through
        // TreeAW and TreeAW2.
        trees.tree = Trigger(Host.Prefab("Border Tree"));
        trees.tree.tag = "Tree";
        trees.tree.AddComponent<TreeAW>();
        trees.tree2 = Trigger(Host.Prefab("Border Tree 2"));
        trees.tree2.tag = "Tree";
        trees.tree2.AddComponent<TreeAW2>();
        // The snow drift prefab gets a Rigidbody and SnowPileAW, and goes to Enviromentscroller,
        // whose live copies Print counts as snow piles.
        GameObject drift = Host.Prefab("Snow Drift");
        drift.AddComponent<Rigidbody>();
        drift.AddComponent<SnowPileAW>();
        environment.AddComponent<Enviromentscroller>().snowPile = drift;

        // The spawner takes one prefab per hazard kind, each built by Hazard. It follows player 1,
        // as the scroll does.
        ObstacleSpawner spawner = Obj("ObstacleSpawner").AddComponent<ObstacleSpawner>();
        spawner.player1 = p1;
        spawner.ramp = Hazard("Ramp");
        spawner.ramp.AddComponent<RampScript>();
        spawner.barrel = Hazard("Barrel");
        // The barrel's BarrelRoll child is told its parent explicitly.
        Obj("Barrel Body", spawner.barrel).AddComponent<BarrelRoll>().parent = spawner.barrel;
        spawner.winterCrate = Hazard("Winter Crate");
        spawner.tower = Hazard("Tower");
        spawner.lowWall = Hazard("Low Wall");
        spawner.highWall = Hazard("High Wall");
        spawner.snowPile = Hazard("Snow Pile");
        spawner.tree = Hazard("Tree");
        spawner.tree2 = Hazard("Tree 2");
        spawner.largetree = Hazard("Large Tree");
        spawner.canonBall = Hazard("CannonBall");
        spawner.canonBall.AddComponent<CannonBallObstacle>();
        spawner.tunnel = Hazard("Tunnel");
        spawner.castle = Hazard("Castle");
    }

    // keys: up, down, left, right, jump, duck, shove, pause
    static PlayerControllerAW Skier(int n, float x, KeyCode[] keys, GameObject shove, WinnerAW winner, LevelLoader loader, Canvas pause)
    {
        // Built like Fighter but with skier parts: a hurtbox and feet as trigger children, and
        // body and legs renderers, whose enabled flag Print shows as shown.
        GameObject player = Solid(Obj("Player " + n));
        player.AddComponent<Rigidbody>();
        PlayerControllerAW pc = player.AddComponent<PlayerControllerAW>();
        Trigger(Obj("P" + n + " Hurtbox", player)).AddComponent<HurtboxAW>();
        Trigger(Obj("P" + n + " Feet", player)).AddComponent<FeetAW>();
        pc.body = Obj("P" + n + " Body", player);
        pc.body.AddComponent<SkinnedMeshRenderer>();
        pc.legs = Obj("P" + n + " Legs", player);
        pc.legs.AddComponent<SkinnedMeshRenderer>();
        Obj("P" + n + " Model", player).AddComponent<Animator>();
        (pc.upKey, pc.downKey, pc.leftKey, pc.rightKey, pc.jumpKey, pc.duckKey, pc.shoveKey, pc.pauseKey) =
            (keys[0], keys[1], keys[2], keys[3], keys[4], keys[5], keys[6], keys[7]);
        pc.enemyName = "Player " + (3 - n);
        pc.shove = shove;
        // Player 1 gets shove layer 11 and player 2 gets 12.
        pc.shoveLayer = 10 + n;
        // Each skier has a health bar and a shove energy bar of its own.
        pc.hb = Bar("P" + n + " HealthBar");
        pc.powerBar = Energy("P" + n + " ShoveBar");
        pc.winner = winner;
        pc.levelloader = loader;
        pc.duckAudio = Sound("P" + n + " Duck Sound");
        pc.wallAudio = Sound("P" + n + " Hit Wall Sound");
        pc.jumpAudio = Sound("P" + n + " Jump Sound");
        pc.landAudio = Sound("P" + n + " Land Sound");
        pc.shovedAudio = Sound("P" + n + " Shoved Sound");
        pc.jumpTime = 0.3f;
        pc.pauseMenu = pause;
        // Skiers start half a unit up, lower than the fighters.
        player.transform.position = new Vector3(x, 0.5f, 0);
        return pc;
    }

    /// <summary>
    /// A hazard is a solid prefab tagged Obstacle with an Obstacle component. Print finds its live
    /// copies through that component; the prefab itself stays out of the scene and is not counted.
    /// </summary>
    static GameObject Hazard(string name)
    {
        GameObject prefab = Solid(Host.Prefab(name));
        prefab.tag = "Obstacle";
        prefab.AddComponent<Obstacle>();
        return prefab;
    }

    static void Snowball()
    {
        Host.Reset();
        Solid(Obj("Ground", null, "Platform"));
        GameObject pile = Obj("SnowPile");
        // Four snowballs: SnowPile destroys itself when a take brings the count to 0, so the
        // fourth take removes it.
        pile.AddComponent<SnowPile>().snowBalls = 4;
        // The trigger child tagged Snow Pile is what a thrower's inventory can touch.
        Trigger(Obj("Snow Pile", pile, "Snow Pile"));
        // Nothing in the scripts throws: touching this stands for a thrown snowball landing.
        Trigger(Obj("Snowball")).transform.position = new Vector3(0, 1, 0);
        // One object drives both players' power bars.
        IncreaseEnergy energy = Obj("PowerBars").AddComponent<IncreaseEnergy>();
        energy.powerBar1 = Energy("P1 PowerBar");
        energy.powerBar2 = Energy("P2 PowerBar");
        // Throwers have only left, right and jump keys.
        Thrower(1, -3, KeyCode.A, KeyCode.D, KeyCode.W);
        Thrower(2, 3, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow);
    }

    static void Thrower(int n, float x, KeyCode left, KeyCode right, KeyCode jump)
    {
        GameObject player = Solid(Obj("Player " + n));
        player.AddComponent<Rigidbody>();
        PlayerControllerSF pc = player.AddComponent<PlayerControllerSF>();
        Trigger(Obj("P" + n + " Hurtbox", player)).AddComponent<HurtboxSF>();
        Trigger(Obj("P" + n + " Feet", player)).AddComponent<FeetSF>();
        Obj("P" + n + " Model", player).AddComponent<Animator>();
        // The inventory is a trigger child, so it gets OnTriggerEnter when it touches the snow
        // pile trigger.
        Inventory inventory = Trigger(Obj("P" + n + " Inventory", player)).AddComponent<Inventory>();
        GameObject icons = Obj("P" + n + " Snowball Icons");
        Fillinventory fill = icons.AddComponent<Fillinventory>();
        (fill.img1, fill.img2, fill.img3) = (icons.AddComponent<Image>(), icons.AddComponent<Image>(), icons.AddComponent<Image>());
        fill.inventory = inventory;
        (inventory.pc, inventory.fi) = (pc, fill);
        (pc.leftKey, pc.rightKey, pc.jumpKey) = (left, right, jump);
        pc.healthBar = Bar("P" + n + " HealthBar");
        pc.selfDamage = 10; // as if each had thrown before the scene's first frame
        player.transform.position = new Vector3(x, 1, 0);
    }

    /// <summary>
    /// Tag defaults to Untagged. With no parent the object stays at the root; otherwise it moves
    /// under the parent's transform.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent) go.transform.parent = parent.transform;
        return go;
    }

    static GameObject Solid(GameObject go)
    {
        // A solid collider: a pair of these gets OnCollisionEnter from Host.Touch.
        go.AddComponent<BoxCollider>();
        return go;
    }

    static GameObject Trigger(GameObject go)
    {
        // When either collider in a pair is a trigger, Host.Touch sends OnTriggerEnter, and each
        // fixed step sends OnTriggerStay.
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    /// <summary>
    /// Each sound gets an object of its own, so Print can list played sounds by name.
    /// </summary>
    static AudioSource Sound(string name) => Obj(name).AddComponent<AudioSource>();

    static Canvas Screen(string name)
    {
        Canvas canvas = Obj(name).AddComponent<Canvas>();
        // Screens start hidden. Print reports each Canvas as shown or hidden.
        canvas.enabled = false;
        return canvas;
    }

    static HealthBar Bar(string name)
    {
        GameObject go = Obj(name);
        HealthBar bar = go.AddComponent<HealthBar>();
        bar.slider = go.AddComponent<Slider>();
        bar.fill = go.AddComponent<Image>();
        // The fill starts green, and Print reports its colour along with the slider values.
        bar.fill.color = Color.green;
        return bar;
    }

    static ShoveCooldown Energy(string name)
    {
        GameObject go = Obj(name);
        ShoveCooldown bar = go.AddComponent<ShoveCooldown>();
        // A shove or power bar is only a slider with no fill image. Print reports its value to two
        // decimals.
        bar.slider = go.AddComponent<Slider>();
        return bar;
    }

    static LevelLoader Loader()
    {
        GameObject go = Obj("LevelLoader");
        LevelLoader loader = go.AddComponent<LevelLoader>();
        // The loader's transition Animator sits on a Crossfade child.
        loader.transition = Obj("Crossfade", go).AddComponent<Animator>();
        return loader;
    }
}
