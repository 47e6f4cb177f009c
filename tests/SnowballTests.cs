/*
 * Each test builds the "snowball" scene afresh and drives it with the static Play helpers: keys
 * are held and released, game time is advanced, and contacts with the snowball and snow pile are
 * started and ended. The tests check movement, jumping, hits, collecting snowballs from the pile,
 * and the power bars. Values are read straight from the player controller, the inventories and the
 * UI sliders.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The snowball fight (jobs 15-18), on the scene the example builds.</summary>
public class SnowballTests
{
    static PlayerControllerSF P1 => Get<PlayerControllerSF>("Player 1");
    static Inventory Snowballs(string player) => Get<Inventory>(player + " Inventory");

    public SnowballTests() => Scenes.Build("snowball");

    [Fact]
    public void TheSnowmanWalksAtItsSpeedAndJumpsFromTheGroundOnly()
    {
        Press(KeyCode.D);
        Scenes.Wait(0.5f);
        Release(KeyCode.D);
        // At the walking speed of 4 asserted later, half a second covers 2 units.
        Assert.Equal(-1, At("Player 1").x, 0.05);

        Scenes.Wait(0.1f);
        Assert.False(P1.HaveJumped());
        Press(KeyCode.W);
        Scenes.Wait(0.05f);
        Release(KeyCode.W);
        Assert.Equal(10, Get<Rigidbody>("Player 1").velocity.y);
        Part("P1 Feet", "Ground");
        // Leaving the ground marks the snowman as having jumped, and the second W press below then
        // gives no lift.
        Assert.True(P1.HaveJumped());
        Get<Rigidbody>("Player 1").velocity = new Vector3();
        Press(KeyCode.W);
        Scenes.Wait(0.05f);
        Assert.Equal(0, Get<Rigidbody>("Player 1").velocity.y);
        Touch("P1 Feet", "Ground");
        Scenes.Wait(0.05f);
        // Landing on the ground clears the jumped flag.
        Assert.False(P1.HaveJumped());
    }

    [Fact]
    public void ASnowballDeals20AndPushesThePlayerRunningOrNot()
    {
        Touch("P1 Hurtbox", "Snowball");
        // The hit takes 20 from a starting health of 100.
        Assert.Equal(80, P1.currentHealth);
        Assert.Equal(80, Get<Slider>("P1 HealthBar").value);
        Assert.Equal("Snowmanrig|GetHit", Anim("Player 1"));
        // Pushed away from the ball at x 0.
        Assert.True(Get<Rigidbody>("Player 1").velocity.x < 0);

        Press(KeyCode.LeftArrow);
        Scenes.Wait(0.1f);
        Touch("P2 Hurtbox", "Snowball");
        // A player hit while moving plays the running hit animation instead.
        Assert.Equal("Snowmanrig|RunAndGetHit", Anim("Player 2"));
    }

    [Fact]
    public void StandingInThePileSlowsTheSnowmanAndGrantsASnowballEachFullSecond()
    {
        Touch("P1 Inventory", "Snow Pile");
        // Standing in the pile halves the speed from 4 to 2.
        Assert.Equal(2, P1.speed);
        Scenes.Wait(0.9f);
        Assert.Equal(0, Snowballs("P1").currentSnowballs);
        Scenes.Wait(0.2f);
        // The first snowball arrives only after a full second in the pile, so there is none at 0.9
        // s and one at 1.1 s.
        Assert.Equal(1, Snowballs("P1").currentSnowballs);
        Assert.True(Get<Fillinventory>("P1 Snowball Icons").img1.enabled);
        Assert.False(Get<Fillinventory>("P1 Snowball Icons").img2.enabled);
        // Each snowball taken comes out of the pile, which drops here from 4 to 3.
        Assert.Equal(3, Get<SnowPile>("SnowPile").snowBalls);
        Assert.Equal(5, P1.selfDamage);
        Part("P1 Inventory", "Snow Pile");
        Scenes.Wait(0.05f);
        Assert.Equal(4, P1.speed);
    }

    [Fact]
    public void TheInventoryHoldsThreeRepairsInFivesAndAnEmptyPileGivesSpeedBack()
    {
        Touch("P1 Hurtbox", "Snowball");
        Touch("P1 Inventory", "Snow Pile");
        Scenes.Wait(1.05f);
        // The first snowball raises health by 5, from 80 to 85.
        Assert.Equal(85, P1.currentHealth);
        Scenes.Wait(3);
        Assert.Equal(3, Snowballs("P1").currentSnowballs);
        // Once the inventory is full at three snowballs, health stands at 90.
        Assert.Equal(90, P1.currentHealth);
        Assert.Equal(0, P1.selfDamage);
        Assert.Equal(1, Get<SnowPile>("SnowPile").snowBalls);
        Assert.Equal(2, P1.speed);

        Touch("P2 Inventory", "Snow Pile");
        Scenes.Wait(1.05f);
        // Taking the pile's last snowball removes the pile.
        Assert.False(Exists("SnowPile"));
        Scenes.Wait(0.05f);
        Assert.Equal(1, Snowballs("P2").currentSnowballs);
        Assert.Equal(4, Get<PlayerControllerSF>("Player 2").speed);
        // Once the pile is gone, both snowmen are back to speed 4.
        Assert.Equal(4, P1.speed);
    }

    [Fact]
    public void HoldingCOrJFillsAPowerBar()
    {
        Press(KeyCode.C, KeyCode.J);
        Scenes.Wait(0.5f);
        // Holding the key for 0.5 s fills each bar to 60.
        Assert.Equal(60, Get<Slider>("P1 PowerBar").value);
        Assert.Equal(60, Get<Slider>("P2 PowerBar").value);
        Release(KeyCode.C, KeyCode.J);
        Scenes.Wait(0.1f);
        Assert.Equal(0, Get<Slider>("P1 PowerBar").value);
        // After release the two bars differ: 0.1 s later P1's reads 0 and P2's reads 36.
        Assert.Equal(36, Get<Slider>("P2 PowerBar").value);
    }
}
