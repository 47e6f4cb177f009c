/*
 * Each test builds the "race" scene afresh, with Random seeded to 3 so that obstacle patterns come
 * out the same every run. The tests drive the scene through the static Play helpers: Press and
 * Release hold keys, Scenes.Wait advances game time, and Touch and Part start and end contacts
 * between named objects. They then check positions, animation states, UI values, sounds and
 * spawned objects. The Count and AnObstacle helpers search Host.Objects, so their results depend
 * on what has spawned by then.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The downhill race (jobs 10-14), on the scene the example builds.</summary>
public class RaceTests
{
    static PlayerControllerAW P1 => Get<PlayerControllerAW>("Player 1");
    static ObstacleSpawner Spawner => Get<ObstacleSpawner>("ObstacleSpawner");

    public RaceTests()
    {
        // The seed must be set before the build so that the spawner's random choices repeat.
        Random.InitState(3);
        Scenes.Build("race");
    }

    static int Count(string name) => Host.Objects.Count(go => go.name == name);
    /// <summary>
    /// GetComponent returns null when the component is missing, and Unity's bool conversion turns
    /// that into false, so only objects carrying a T are counted.
    /// </summary>
    static int Count<T>() where T : Component => Host.Objects.Count(go => go.GetComponent<T>());
    /// <summary>
    /// First throws when nothing has spawned yet, which is why callers wait at least 0.55 s before
    /// calling it.
    /// </summary>
    static GameObject AnObstacle() => Host.Objects.First(go => go.GetComponent<Obstacle>());

    /// <summary>
    /// Parts before touching, so each call ends any current contact before starting a new one.
    /// </summary>
    static void Hit(GameObject obstacle)
    {
        Part("P1 Hurtbox", obstacle.name);
        Touch("P1 Hurtbox", obstacle.name);
    }

    [Fact]
    public void SkierSteersSpeedsUpBrakesJumpsAndDucks()
    {
        Press(KeyCode.A);
        Scenes.Wait(0.2f);
        Assert.Equal("Snowmanrig|AvoidObstaclesTurnLeft", Anim("Player 1"));
        Scenes.Wait(0.4f);
        Assert.Equal("Snowmanrig|AvoidObstaclesLeftHold", Anim("Player 1"));
        Release(KeyCode.A);
        // The expected x assumes a start at -3 and a sideways speed of 7 held for the 0.2 + 0.4 =
        // 0.6 s, which gives -7.2.
        Assert.Equal(-3 - 7 * 0.6f, At("Player 1").x, 0.2);

        Press(KeyCode.W);
        Scenes.Wait(0.5f);
        Release(KeyCode.W);
        Assert.Equal(2, At("Player 1").z, 0.1);
        Press(KeyCode.S);
        Scenes.Wait(0.25f);
        Release(KeyCode.S);
        // Going from z 2 to z 1 in 0.25 s of braking is 4 units per second.
        Assert.Equal(1, At("Player 1").z, 0.1);

        Press(KeyCode.Q);
        Scenes.Wait(0.02f);
        // Leaving the ground while Q is held is what starts the jump, which the jump velocity of 7
        // checked below confirms.
        Part("P1 Feet", "Ground");
        Scenes.Wait(0.2f);
        Assert.Equal(7, Get<Rigidbody>("Player 1").velocity.y);
        Assert.Equal(1, Played("P1 Jump Sound"));
        Touch("P1 Feet", "Ground");
        Scenes.Wait(0.05f);
        Assert.False(P1.IsJumping());
        Assert.Equal(1, Played("P1 Land Sound"));
        Release(KeyCode.Q);

        // The hurtbox's offset while standing is recorded here so the test can check that ducking
        // and standing up put it back exactly.
        Vector3 standing = At("P1 Hurtbox") - At("Player 1");
        Press(KeyCode.E);
        Scenes.Wait(0.1f);
        Assert.Equal(0.5f, Get<BoxCollider>("Player 1").size.y);
        Assert.Equal(0.5f, Get<Transform>("P1 Hurtbox").localScale.y, 3);
        Assert.Equal(1, Played("P1 Duck Sound"));
        Release(KeyCode.E);
        Scenes.Wait(0.1f);
        Assert.Equal(1, Get<Transform>("P1 Hurtbox").localScale.y);
        Assert.Equal(standing, At("P1 Hurtbox") - At("Player 1"));
    }

    [Fact]
    public void SpeedingUpAndBrakingStopAtTheirZBounds()
    {
        Press(KeyCode.W);
        Scenes.Wait(1.5f);
        Release(KeyCode.W);
        // At 4 per second, 1.5 s of W would pass 3, so the range shows speeding up is clamped at z
        // 3.
        Assert.InRange(At("Player 1").z, 3f, 3.1f);
        Press(KeyCode.S);
        Scenes.Wait(4.5f);
        // At 4 per second, 4.5 s of braking from z 3 would reach -15, so ending near -12 shows the
        // lower clamp.
        Assert.InRange(At("Player 1").z, -12.1f, -12f);
    }

    [Fact]
    public void TheShoveWaitsForItsBarThenPushesTheOtherPlayer()
    {
        Scenes.Wait(5);
        Press(KeyCode.F);
        Scenes.Wait(0.3f);
        // After only 5 s the bar is not yet full, so pressing F spawns no shove.
        Assert.False(Exists("Shove(Clone)"));
        Release(KeyCode.F);
        Scenes.Wait(5);
        // Another 5 s fills the bar to its value of 10.
        Assert.Equal(10, Get<Slider>("P1 ShoveBar").value);
        Press(KeyCode.F);
        Scenes.Wait(0.25f);
        Assert.Equal(At("Player 1").x, At("Shove(Clone)").x);
        // Using the shove spends the whole bar.
        Assert.Equal(0, Get<Slider>("P1 ShoveBar").value);
        Touch("P2 Hurtbox", "Shove(Clone)");
        Assert.Equal(10, Get<Rigidbody>("Player 2").velocity.x);
        Assert.Equal("Snowmanrig|AvoidObstaclesGetHitFromLeft", Anim("Player 2"));
        Assert.Equal(1, Played("P2 Shoved Sound"));
    }

    [Fact]
    public void AnObstacleCostsAHealthThenInvincibilityAndFlashingHoldOffTheNext()
    {
        // The first obstacle spawns at about 0.5 s.
        Scenes.Wait(0.6f);
        GameObject obstacle = AnObstacle();
        Hit(obstacle);
        Assert.Equal(2, P1.GetHealth());
        Assert.Equal(2, Get<Slider>("P1 HealthBar").value);
        Assert.True(P1.isInvincible);
        Assert.False(Get<SkinnedMeshRenderer>("P1 Body").enabled);
        Assert.Equal(1, Played("P1 Hit Wall Sound"));
        // A second hit while invincible leaves health unchanged.
        Hit(obstacle);
        Assert.Equal(2, P1.GetHealth());
        // Invincibility lasts about 3 s.
        Scenes.Wait(3.1f);
        Assert.False(P1.isInvincible);
        Hit(obstacle);
        Assert.Equal(1, P1.GetHealth());
    }

    [Fact]
    public void TheLastHealthFlingsThePlayerAndTheOtherWins()
    {
        // This leaves one health, so the next hit is the last.
        P1.UpdateHealth(-2);
        Scenes.Wait(0.6f);
        GameObject obstacle = AnObstacle();
        Hit(obstacle);
        // Vectors are compared as strings, so float differences below the printed precision do not
        // fail the check.
        Assert.Equal(new Vector3(0, 10, -10).ToString(), Get<Rigidbody>("Player 1").velocity.ToString());
        Assert.True(Get<Canvas>("P2 Win Screen").enabled);
        Assert.False(Get<Canvas>("P1 Win Screen").enabled);
        Assert.False(Get<AudioSource>("Skiing Music").isPlaying);
        Assert.True(Get<AudioSource>("Winning Jingle").isPlaying);
        // After the win, obstacles stop moving and no more spawn.
        float z = obstacle.transform.position.z;
        int obstacles = Count<Obstacle>();
        Scenes.Wait(1);
        Assert.Equal(z, obstacle.transform.position.z);
        Assert.Equal(obstacles, Count<Obstacle>());
    }

    [Fact]
    public void FallingBehindZMinus15CostsAHealthAndPutsThePlayerBack()
    {
        // Putting the player past the z -15 bound triggers the penalty on the next update.
        Scenes.Find("Player 1").transform.position = new Vector3(1, 0.5f, -15.5f);
        Scenes.Wait(0.05f);
        Assert.Equal(2, P1.GetHealth());
        Assert.Equal(new Vector3(0, 4, 0).ToString(), At("Player 1").ToString());
        Assert.True(P1.isInvincible);
    }

    [Fact]
    public void SmallObstaclesComeEveryHalfSecondAndPatternsSpeedTheRaceUp()
    {
        Scenes.Wait(0.55f);
        GameObject first = AnObstacle();
        Assert.Equal(1, Count<Obstacle>());
        Assert.Contains(first.name, new[] { "Snow Pile(Clone)", "Tree(Clone)", "Tree 2(Clone)" });
        Assert.InRange(first.transform.position.x, -17.5f, 17.5f);
        float z = first.transform.position.z;
        Scenes.Wait(0.5f);
        // A 5-unit move in 0.5 s means obstacles scroll at 10 per second, matching the spawner's
        // starting Speed.
        Assert.Equal(z - 5, first.transform.position.z, 0.1);
        Assert.Equal(2, Count<Obstacle>());
        // The loop polls once a second for up to 24 s until the first pattern raises the speed.
        for (int i = 0; i < 24 && Spawner.Speed == 10; i++) Scenes.Wait(1);
        Assert.Equal(11, Spawner.Speed);
        // The scenery keeps its speed of 10 while the obstacles speed up.
        Assert.Equal(10, Get<ScrollingTreesNSnow>("EnviromentSpawner").Speed);
    }

    [Fact]
    public void EachPatternLaysWhatItsCommentSays()
    {
        Spawner.Obstacle1();
        // Assert.Equal compares these as ordered sequences, so the large trees must appear in
        // spawn order, 9 units apart.
        Assert.Equal(new[] { -14f, -5f, 4f, 13f }, Host.Objects.Where(go => go.name == "Large Tree(Clone)").Select(go => go.transform.position.x));
        Spawner.Obstacle2(15);
        Assert.All(Host.Objects.Where(go => go.name == "CannonBall(Clone)"), go => Assert.InRange(go.transform.position.y, 0.72f, 3f));
        Assert.Equal(15, Count("CannonBall(Clone)"));
        Spawner.Obstacle3();
        Assert.Equal(1, Count("Tower(Clone)"));
        Assert.InRange(Count("Low Wall(Clone)"), 1, 2);
        // Obstacle3 lays four walls in total, one or two of them low.
        Assert.Equal(4, Count("Low Wall(Clone)") + Count("High Wall(Clone)"));
        Spawner.Obstacle4();
        Assert.Equal(17, Count("Barrel(Clone)"));
        Assert.Equal(14.3f, Host.Objects.Last(go => go.name == "Barrel(Clone)").transform.position.x, 3);
        Spawner.Obstacle5();
        Assert.Equal(21, Count("Winter Crate(Clone)"));
        // Exactly one of the 21 crates sits at z 85.
        Assert.Equal(1, Host.Objects.Count(go => go.name == "Winter Crate(Clone)" && go.transform.position.z == 85));
        int highWalls = Count("High Wall(Clone)");
        Spawner.Obstacle6();
        Assert.Equal(highWalls + 5, Count("High Wall(Clone)"));
        GameObject[] ramps = Host.Objects.Where(go => go.name == "Ramp(Clone)").ToArray();
        // Obstacle6 places one ramp on each side of x 0.
        Assert.InRange(ramps[0].transform.position.x, -14, -3);
        Assert.InRange(ramps[1].transform.position.x, 1, 13);
        Assert.All(ramps, ramp => Assert.InRange(ramp.transform.localScale.x, 2, 3));
        Spawner.Obstacle7();
        // Obstacle7 adds a random number of crates, anywhere from 1 to 50.
        Assert.InRange(Count("Winter Crate(Clone)") - 21, 1, 50);
        highWalls = Count("High Wall(Clone)");
        Spawner.Obstacle8();
        // Two open lanes get raised walls; one open lane gets a vertical tunnel piece instead.
        var laid = (Count("Tunnel(Clone)"), Count("Castle(Clone)"), Count("High Wall(Clone)") - highWalls);
        Assert.True(laid == (7, 5, 2) || laid == (8, 6, 0), laid.ToString());
    }

    [Fact]
    public void CannonBallsBounceAndOneThatHitsAnotherIsReplaced()
    {
        Spawner.Obstacle2(2);
        GameObject[] balls = Host.Objects.Where(go => go.name == "CannonBall(Clone)").ToArray();
        // Setting y to 0.7, just under the 0.72 floor, starts a bounce.
        balls[0].transform.position = new Vector3(0, 0.7f, 70);
        Scenes.Wait(0.5f);
        Assert.True(balls[0].transform.position.y > 3);
        // It falls back to 0.72 about 2 s after leaving it, then goes up again.
        float lowest = 3;
        // The loop runs 120 frames of 1/60 s, which covers the 2 s fall and the start of the next
        // rise.
        for (int i = 0; i < 120; i++)
        {
            Scenes.Wait(1f / 60);
            lowest = System.Math.Min(lowest, balls[0].transform.position.y);
        }
        Assert.True(lowest <= 0.72f && balls[0].transform.position.y > 1, lowest + " " + balls[0].transform.position.y);
        Host.Touch(balls[0].GetComponent<Collider>(), balls[1].GetComponent<Collider>());
        // Unity destroys objects at the end of a frame, so the test waits before checking them.
        Scenes.Wait(0.02f);
        // A destroyed Unity object converts to false.
        Assert.False(balls[0]);
        Assert.False(balls[1]);
        // Both colliding balls are gone, yet the count is still 2, so each was replaced.
        Assert.Equal(2, Count("CannonBall(Clone)"));
    }

    [Fact]
    public void ObstaclesAreRemovedAtZMinus21()
    {
        Scenes.Wait(0.6f);
        GameObject obstacle = AnObstacle();
        // At 10 per second, this obstacle crosses z -21 after about 0.05 s, so it still exists at
        // 0.02 s and is gone by 0.12 s.
        obstacle.transform.position = new Vector3(0, 0.3f, -20.5f);
        Scenes.Wait(0.02f);
        Assert.True(obstacle);
        Scenes.Wait(0.1f);
        Assert.False(obstacle);
    }

    [Fact]
    public void TreesSnowAndGroundScrollAndArrowsFollowThePlayers()
    {
        GameObject tree = Host.Objects.First(go => go.GetComponent<TreeAW>() && go.transform.position.z > 0);
        float z = tree.transform.position.z;
        Scenes.Wait(1);
        Assert.Equal(z - 10, tree.transform.position.z, 0.2);
        // The ground texture scrolls at 0.5 per second of game time.
        Assert.Equal(Time.time * 0.5f, Get<Renderer>("Ground").material.mainTextureOffset.x, 3);
        // Each arrow sits 0.25 below its player and 0.5 ahead of it.
        Assert.Equal((At("Player 1") + new Vector3(0, -0.25f, 0.5f)).ToString(), At("P1 Arrow").ToString());
        Scenes.Wait(12);
        int trees = Count<TreeAW>() + Count<TreeAW2>();
        // After 13 s the number of trees in the scene equals the spawner's noTree count.
        Assert.Equal(Get<ScrollingTreesNSnow>("EnviromentSpawner").noTree, trees);
        Assert.InRange(trees, 86, 88);
        // One snow pile every 2 s; each is gone about 10 s after it comes.
        Assert.Equal(5, Count<SnowPileAW>());
        Assert.Contains(Host.Objects, go => go.GetComponent<TreeAW2>());
        // Snow piles are removed before they pass z -16.2.
        Assert.All(Host.Objects.Where(go => go.GetComponent<SnowPileAW>()), pile => Assert.True(pile.transform.position.z >= -16.2f));
    }

    [Fact]
    public void ThePauseKeyFreezesTheRace()
    {
        Press(KeyCode.Escape);
        Scenes.Wait(0.05f);
        // Pausing stops game time by setting timeScale to 0.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Get<Canvas>("Pause Menu").enabled);

        // The other player's own pause key resumes the race for both.
        Get<PlayerControllerAW>("Player 2").pauseKey = KeyCode.X;
        Press(KeyCode.X);
        Scenes.Wait(0.05f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Get<Canvas>("Pause Menu").enabled);
        Press(KeyCode.A);
        Scenes.Wait(0.2f);
        // After resuming, steering works again and moves the player left of -3.
        Assert.True(At("Player 1").x < -3);
    }
}
