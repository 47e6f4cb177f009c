/*
 * Runs the fist fight from start to finish. The constructor builds the brawl scene again for each
 * test. Each test then holds or lets go of keys, lets the scene run with Scenes.Wait, and starts
 * or ends contacts between named colliders with Touch and Part. It then checks positions, animator
 * states, health, sound counts and the active scene. A key stays held from Press to Release across
 * waits, so the order of presses, waits and releases sets the timing each assertion relies on. As
 * these tests use them, Player 1 moves with W, A, S and D and punches, kicks and blocks with F, G
 * and H; Player 2 punches, kicks and blocks with K, L and J.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

/// <summary>The fist fight (jobs 1-9), on the scene the example builds.</summary>
public class BrawlTests
{
    /// <summary>
    /// Looked up by name on every use, so they always refer to the scene built for the current
    /// test.
    /// </summary>
    static PlayerController P1 => Get<PlayerController>("Player 1");
    static PlayerController P2 => Get<PlayerController>("Player 2");

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a freshly built scene.
    /// </summary>
    public BrawlTests() => Scenes.Build("brawl");

    /// <summary>
    /// Holds F for 0.25 s. In the box-timing test the punch box is absent at 0.1 s and present at
    /// 0.27 s, and callers touch it right after this returns, so it must exist by then.
    /// </summary>
    static void Punch()
    {
        Press(KeyCode.F);
        Scenes.Wait(0.25f);
        Release(KeyCode.F);
    }

    [Fact]
    public void WalkingTurnsTheModelTowardTheEnemyAndBlockingHalvesTheSpeed()
    {
        // At the start Player 1 faces right (1) and Player 2 faces left (-1), so Player 2 stands
        // somewhere to the right of x = -3.
        Assert.Equal(1, P1.GetDirection());
        Assert.Equal(-1, P2.GetDirection());
        Press(KeyCode.D);
        Scenes.Wait(1.5f);
        Assert.Equal("Snowmanrig|SnowmanWalk", Anim("Player 1"));
        Release(KeyCode.D);
        // 1.5 s of D took Player 1 from x = -3 to 6, a walking speed of 6 units a second.
        Assert.Equal(6, At("Player 1").x, 0.01);
        // Past the enemy now: it faces left, its model turned and set off to the other side.
        Assert.Equal(-1, P1.GetDirection());
        Assert.Equal(Quaternion.Euler(0, 90, 0).y, Get<Transform>("P1 Model").rotation.y, 3);
        // 6.32 is the player's x of 6 plus an offset of 0.32 for the model.
        Assert.Equal(6.32f, At("P1 Model").x, 3);
        // Blocking while walking left for 0.5 s should go from 6 to 4.5, which is 3 units a
        // second, half the walking speed.
        Press(KeyCode.H, KeyCode.A);
        Scenes.Wait(0.5f);
        Assert.Equal(4.5f, At("Player 1").x, 0.15);
    }

    [Fact]
    public void InTheAirASideTouchingACrateStopsWalkingThatWay()
    {
        // With the feet off the ground and the right side against the crate, 0.3 s of D leaves x
        // at exactly -3. Once the right side parts, the same held key moves the player again.
        Part("P1 Feet", "Ground");
        Touch("P1 Right", "Crate");
        Scenes.Wait(0.05f);
        Press(KeyCode.D);
        Scenes.Wait(0.3f);
        Assert.Equal(-3, At("Player 1").x, 3);
        Part("P1 Right", "Crate");
        Scenes.Wait(0.3f);
        Assert.True(At("Player 1").x > -3);
    }

    [Fact]
    public void UpJumpsDownDucksAndTheBlockKeyBlocks()
    {
        Press(KeyCode.W);
        Scenes.Wait(0.1f);
        // A jump sets the vertical velocity to 10 and plays the jump sound once.
        Assert.Equal(10, Get<Rigidbody>("Player 1").velocity.y);
        Assert.Equal(1, Played("P1 Jump Sound"));
        Part("P1 Feet", "Ground");
        Assert.True(P1.IsInAir());
        // Touching a crate with the feet also counts as landing, not only the ground.
        Touch("P1 Feet", "Crate");
        Scenes.Wait(0.05f);
        Assert.False(P1.IsInAir());
        Release(KeyCode.W);

        Press(KeyCode.S);
        Scenes.Wait(0.1f);
        // Ducking squashes the model to 0.7 and the hurt box to 0.5 of its height, and lowers the
        // hurt box by 0.4375, from y = 1 to 0.5625. Letting go of S restores both.
        Assert.Equal(0.7f, Get<Transform>("P1 Model").localScale.y, 3);
        Assert.Equal(0.5f, Get<Transform>("P1 HurtBox").localScale.y, 3);
        Assert.Equal(1 - 0.4375f, At("P1 HurtBox").y, 3);
        Release(KeyCode.S);
        Scenes.Wait(0.1f);
        Assert.Equal(1, Get<Transform>("P1 Model").localScale.y, 3);
        Assert.Equal(1, At("P1 HurtBox").y, 3);

        Press(KeyCode.H);
        Scenes.Wait(0.1f);
        Assert.True(P1.IsBlocking());
        Assert.Equal("Snowmanrig|SnowmanBlock", Anim("Player 1"));
    }

    [Fact]
    public void PunchAndKickBoxesComeLateFollowThePlayerAndGo()
    {
        Press(KeyCode.F);
        Scenes.Wait(0.1f);
        // The punch box is absent 0.1 s after the press. After moving the player to (-2, 1, 0),
        // the box sits at (-1.5, 1.4), so it keeps an offset of (0.5, 0.4) from the player. By
        // 0.42 s it is gone.
        Assert.False(Exists("Punch(Clone)"));
        Scenes.Wait(0.15f);
        Scenes.Find("Player 1").transform.position = new Vector3(-2, 1, 0);
        Scenes.Wait(0.02f);
        Assert.Equal(-1.5f, At("Punch(Clone)").x, 3);
        Assert.Equal(1.4f, At("Punch(Clone)").y, 3);
        Scenes.Wait(0.15f);
        Assert.False(Exists("Punch(Clone)"));
        Release(KeyCode.F);

        Press(KeyCode.G);
        Scenes.Wait(0.35f);
        // The kick box appears between 0.35 and 0.45 s, at (0.75, -0.15) from the player still at
        // (-2, 1), turned 80° about z. It is gone by 0.7 s.
        Assert.False(Exists("Kick(Clone)"));
        Scenes.Wait(0.1f);
        Assert.Equal(-1.25f, At("Kick(Clone)").x, 3);
        Assert.Equal(0.85f, At("Kick(Clone)").y, 3);
        Assert.Equal(Quaternion.Euler(0, 0, 80).z, Scenes.Find("Kick(Clone)").transform.rotation.z, 3);
        Scenes.Wait(0.25f);
        Assert.False(Exists("Kick(Clone)"));
    }

    [Fact]
    public void AKeyPressedDuringAnAttackWaitsForItAndItsCooldown()
    {
        Press(KeyCode.F);
        Scenes.Wait(0.1f);
        // G pressed 0.1 s into the punch is kept, not dropped. At 0.45 s the player is back in
        // stance, and by 0.7 s the kick plays.
        Press(KeyCode.G);
        Scenes.Wait(0.35f);
        Assert.Equal("Snowmanrig|SnowmanStance", Anim("Player 1"));
        Scenes.Wait(0.25f);
        Assert.Equal("Snowmanrig|SnowmanKick", Anim("Player 1"));
    }

    [Fact]
    public void HitsDamageStunPushAndShowOnTheHealthBar()
    {
        Punch();
        Touch("P2 HurtBox", "Punch(Clone)");
        // A punch takes 10 of 100 health, and at 90 the bar's red is 0.4.
        Assert.Equal(90, P2.currentHealth);
        Assert.Equal(90, Get<UnityEngine.UI.Slider>("P2 HealthBar").value);
        Assert.Equal(new Color(0.4f, 1, 0, 1).r, Get<UnityEngine.UI.Image>("P2 HealthBar").color.r, 3);
        Assert.Equal(1, Played("P2 Punched Sound"));
        // Player 2 is to Player 1's right, so being pushed away gives a positive x velocity.
        Assert.True(Get<Rigidbody>("Player 2").velocity.x > 0);
        // Stunned for 0.37 s: its own punch waits.
        Press(KeyCode.K);
        // 0.2 s after the hit the punch has not started; by 0.5 s, past the 0.37 s stun, it has.
        Scenes.Wait(0.2f);
        Assert.NotEqual("Snowmanrig|SnowmanPunch", Anim("Player 2"));
        Scenes.Wait(0.3f);
        Assert.Equal("Snowmanrig|SnowmanPunch", Anim("Player 2"));

        Press(KeyCode.G);
        // The kick box exists 0.45 s after G, and a kick takes 20, from 90 to 70.
        Scenes.Wait(0.45f);
        Touch("P2 HurtBox", "Kick(Clone)");
        Assert.Equal(70, P2.currentHealth);
        Assert.Equal(1, Played("P2 Kicked Sound"));
    }

    [Fact]
    public void AStunCancelsASwingAndHoldsThePlayerTillItEnds()
    {
        // Hit mid-kick by a punch: 0.37 s of stun.
        Press(KeyCode.G, KeyCode.K);
        Scenes.Wait(0.25f);
        // Player 2's punch box is out at 0.25 s and strikes Player 1 in the middle of the kick.
        Touch("P1 HurtBox", "Punch(Clone)");
        Release(KeyCode.G, KeyCode.K);
        Scenes.Wait(0.02f);
        Press(KeyCode.D);
        Scenes.Wait(0.25f);
        // 0.27 s after the hit, D has not moved the player, and no kick box exists although one
        // would by 0.45 s. By 0.47 s, past the stun, D moves the player.
        Assert.Equal(-3, At("Player 1").x, 3);
        Assert.False(Exists("Kick(Clone)"));
        Scenes.Wait(0.2f);
        Assert.True(At("Player 1").x > -3);
        Release(KeyCode.D);

        // Hit mid-punch by a kick: 0.5 s of stun.
        Press(KeyCode.L);
        // Player 1 starts a punch 0.2 s into Player 2's kick; 0.45 s after L the kick box hits
        // Player 1.
        Scenes.Wait(0.2f);
        Press(KeyCode.F);
        Scenes.Wait(0.25f);
        Touch("P1 HurtBox", "Kick(Clone)");
        Release(KeyCode.F, KeyCode.L);
        Scenes.Wait(0.02f);
        // x is taken 0.02 s after the hit. A moves nothing through 0.42 s and has moved the player
        // left by 0.62 s, past the 0.5 s stun.
        float x = At("Player 1").x;
        Press(KeyCode.A);
        Scenes.Wait(0.4f);
        Assert.Equal(x, At("Player 1").x, 3);
        Scenes.Wait(0.2f);
        Assert.True(At("Player 1").x < x);
    }

    [Fact]
    public void BlockingTakesNoPunchDamageAndHalfAKick()
    {
        // J makes Player 2 block, so the punch does nothing and the kick takes 10 instead of 20.
        Press(KeyCode.J);
        Punch();
        Touch("P2 HurtBox", "Punch(Clone)");
        Assert.Equal(100, P2.currentHealth);
        // Lets the punch box's life (gone by 0.42 s) pass before the kick is pressed.
        Scenes.Wait(0.3f);
        Press(KeyCode.G);
        Scenes.Wait(0.45f);
        Touch("P2 HurtBox", "Kick(Clone)");
        Assert.Equal(90, P2.currentHealth);
    }

    [Fact]
    public void OneSwingHitsOnce()
    {
        Punch();
        // The swing's scripts hear of the touch first here.
        Touch("Punch(Clone)", "P2 HurtBox");
        Assert.Equal(90, P2.currentHealth);
        // Parting and touching again with the same box leaves health at 90, so one swing deals
        // damage only once.
        Part("P2 HurtBox", "Punch(Clone)");
        Touch("P2 HurtBox", "Punch(Clone)");
        Assert.Equal(90, P2.currentHealth);
    }

    [Fact]
    public void AKnockOutShowsTheOtherPlayersWinScreenAndStopsBoth()
    {
        // At 10 health, a single 10-damage punch knocks Player 2 out.
        P2.currentHealth = 10;
        Punch();
        Touch("P2 HurtBox", "Punch(Clone)");
        Scenes.Wait(0.1f);
        Assert.Equal("Snowmanrig|Death", Anim("Player 2"));
        Assert.True(Get<Canvas>("P1 Win Screen").enabled);
        Assert.False(Get<Canvas>("P2 Win Screen").enabled);
        // After the knockout, 0.3 s of A leaves Player 1 at -3.
        Press(KeyCode.A);
        Scenes.Wait(0.3f);
        Assert.Equal(-3, At("Player 1").x, 3);
        Assert.True(P2.isOver);
    }

    [Fact]
    public void PunchesAndKicksPushTheCrate()
    {
        Punch();
        Touch("Crate", "Punch(Clone)");
        // A punch sets the crate's x velocity to 5; a kick sets it to 15, with 10 upward.
        Assert.Equal(5, Get<Rigidbody>("Crate").velocity.x);
        Assert.Equal(1, Played("Crate Punched Sound"));
        Scenes.Wait(0.2f);
        Press(KeyCode.G);
        Scenes.Wait(0.45f);
        Touch("Crate", "Kick(Clone)");
        Assert.Equal(15, Get<Rigidbody>("Crate").velocity.x);
        Assert.Equal(10, Get<Rigidbody>("Crate").velocity.y);
        Assert.Equal(1, Played("Crate Kicked Sound"));
    }

    [Fact]
    public void ThePauseKeyFreezesTimeAndShowsTheMenuUntilPressedAgain()
    {
        Press(KeyCode.Escape);
        Scenes.Wait(0.05f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Get<Canvas>("Pause Menu").enabled);
        // While paused, 0.5 s of held D leaves Player 1 at -3. Escape is then released and pressed
        // again as a new press to resume.
        Press(KeyCode.D);
        Scenes.Wait(0.5f);
        Assert.Equal(-3, At("Player 1").x, 3);
        Release(KeyCode.Escape);
        Scenes.Wait(0.05f);
        Press(KeyCode.Escape);
        Scenes.Wait(0.05f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Get<Canvas>("Pause Menu").enabled);

        // The other player's own pause key resumes what this one paused.
        P2.pauseKey = KeyCode.X;
        Release(KeyCode.Escape);
        Scenes.Wait(0.05f);
        Press(KeyCode.Escape);
        Scenes.Wait(0.05f);
        Press(KeyCode.X);
        Scenes.Wait(0.05f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Get<Canvas>("Pause Menu").enabled);
    }

    [Fact]
    public void AWinButtonCrossfadesToTheNextMatch()
    {
        // The button's click is sent as a message. The crossfade animator is switched on in its
        // start state. The build index is still 2 at 0.9 s and is 3 by 1.1 s, and the load leaves
        // the host with no objects.
        Scenes.Find("P1 Wins Button").SendMessage("OnButtonPress");
        Animator transition = Get<Animator>("Crossfade");
        Assert.True(transition.enabled);
        Assert.Equal("Corssfade_Start", transition.state);
        Scenes.Wait(0.9f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Scenes.Wait(0.2f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(Host.Objects);
    }

    [Theory]
    [InlineData(2, 3, 4)]
    [InlineData(5, 7, 8)]
    [InlineData(6, 9, 10)]
    [InlineData(15, 17, 13)]
    [InlineData(16, 14, 18)]
    [InlineData(3, 3, 3)]
    public void WinButtonsPickTheNextSceneByBuildIndex(int scene, int afterPlayer1, int afterPlayer2)
    {
        // Each row runs once for each winner, from a cleared host and a scene loaded by index. The
        // loader is built by hand with a bare Animator as its transition, and 1.1 s covers the
        // load delay seen in the crossfade test. From scene 3, both buttons leave the index at 3.
        foreach ((bool first, int expected) in new[] { (true, afterPlayer1), (false, afterPlayer2) })
        {
            Host.Reset();
            SceneManager.LoadScene(scene);
            var loader = new GameObject("LevelLoader").AddComponent<LevelLoader>();
            loader.transition = loader.gameObject.AddComponent<Animator>();
            var button = new GameObject("Button");
            if (first) button.AddComponent<Player1Wins>().levelLoader = loader;
            else button.AddComponent<Player2Wins>().levelLoader = loader;
            button.SendMessage("OnButtonPress");
            Scenes.Wait(1.1f);
            Assert.Equal(expected, SceneManager.GetActiveScene().buildIndex);
        }
    }

    [Theory]
    [InlineData(1f, 0f, 1f)]
    [InlineData(0.875f, 0.5f, 1f)]
    [InlineData(0.625f, 1f, 0.825f)]
    [InlineData(0.375f, 0.925f, 0.325f)]
    [InlineData(0.2f, 0.9f, 0f)]
    [InlineData(0.05f, 1f, 0f)]
    public void TheHealthBarColourFollowsItsBand(float percentage, float red, float green)
    {
        HealthBar bar = Get<HealthBar>("P1 HealthBar");
        // The int argument is the percentage times 100, truncated (0.875 gives 87). The fraction
        // is passed as well. Examples: 87.5% gives red 0.5 and green 1, and 37.5% gives red 0.925
        // and green 0.325.
        bar.setHealth((int)(percentage * 100), percentage);
        Assert.Equal(red, bar.fill.color.r, 3);
        Assert.Equal(green, bar.fill.color.g, 3);
    }

    [Fact]
    public void SoundKeysPlayOnceAPressAndTheMusicStops()
    {
        // The five sound keys are held for 0.2 s and each sound counts one play, so holding a key
        // does not replay it. The music plays from the start until a StopMusic message stops it.
        Press(KeyCode.C, KeyCode.V, KeyCode.B, KeyCode.N, KeyCode.M);
        Scenes.Wait(0.2f);
        foreach (string sound in new[] { "Test Jump Sound", "Test Duck Sound", "Test Shoved Sound", "Test Hit Wall Sound", "Test Land Sound" })
            Assert.Equal(1, Played(sound));
        Assert.True(Get<AudioSource>("Music").isPlaying);
        Scenes.Find("Music").SendMessage("StopMusic");
        Assert.False(Get<AudioSource>("Music").isPlaying);
    }
}
