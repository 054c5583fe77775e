/*
 * Starts a Hard game before every test, then checks the player: movement under held keys, how the
 * PlayerObj model turns, pulling a vegetable with E, the golden carrot and traps. Most tests place
 * a prefab copy right on the player so that a pull or trap begins at once. They then hold keys for
 * set seconds and compare the position, the facing, the Loading slider and the shared
 * StaticController fields.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    //Methods
    public PlayerTests()
    {
        // Hard drains 1.5 hunger per second, and the hunger sums below depend on that rate.
        Do("click Hard");
    }

    private static Vector3 Position => Find("Player").transform.position;

    private static Vector3 Facing => Find("PlayerObj").transform.forward;

    private static float Loading => Find("Loading").GetComponent<Slider>().value;

    [Fact]
    public void KeysPushThePlayerAwayFromTheCameraIdleAndPullingStandStill()
    {
        Do("hold W 0.5");
        Assert.True(Position.z > 3 && Position.x == 0);
        Do("hold D 0.5");
        Assert.True(Position.x > 3);
        Do("hold - 0.02");
        Vector3 before = Position;
        Do("hold - 0.5");
        Assert.Equal(before, Position);
        Assert.True(Find("Player").GetComponent<Animator>().GetBool("Idle"));
        Spawn("Carrot", Position);
        // E alone starts the pull, and then holding W with it must not move the player.
        Do("hold E 0.1", "hold EW 0.5");
        Assert.Equal(before, Position);
    }

    [Fact]
    public void TheModelTurnsTowardTheInputButNotWhilePullingOrTrapped()
    {
        Do("hold D 0.1");
        Assert.True(Facing.x > 0.5f);
        Vector3 before = Facing;
        Spawn("Carrot", Position);
        Do("hold E 0.1", "hold EA 0.5");
        Assert.Equal(before, Facing);
        Spawn("Trap", Position);
        // The short wait lets the trap catch the player before A is held.
        Do("hold - 0.04", "hold A 0.5");
        Assert.Equal(before, Facing);
    }

    [Fact]
    public void PullingShowsTheLabelFillsTheBarThenScoresFeedsAndRemovesTheVegetable()
    {
        // Eight seconds of Hard drain 12 hunger first, which leaves room below 100 for the feed to
        // show.
        Do("hold - 8");
        GameObject carrot = Spawn("Carrot", Position);
        Do("hold E 0.5");
        Assert.True(carrot.transform.GetChild(1).GetChild(2).gameObject.activeSelf);
        Assert.Equal(0.5f, Loading, 1);
        Do("hold E 0.6");
        Assert.Contains("AudioSource.Play pop on Player", errors.ToString());
        Assert.Equal(10, StaticController.score);
        Assert.Equal("Highscore: 10", Find("Highscore").GetComponent<TextMeshProUGUI>().text);
        // 9.1 seconds at 1.5 per second drain 13.65, so a value of 96.35 means the carrot gave
        // back 10.
        Assert.Equal(96.35, StaticController.hunger, 0.01);
        Assert.DoesNotContain(carrot, GameObject.FindGameObjectsWithTag("Veggie"));
        Assert.Equal(0f, Loading);
        Spawn("Carrot", Position);
        Do("hold E 1.1");
        // 96.35 minus 1.65 plus 10 would be 104.7, so this checks that hunger stops at 100.
        Assert.Equal(100f, StaticController.hunger, 0);
    }

    [Fact]
    public void LettingGoOfEOrWalkingOffResetsThePull()
    {
        GameObject carrot = Spawn("Carrot", Position);
        Do("hold E 0.5", "hold - 0.02");
        AssertReset(carrot);
        Do("hold E 0.5");
        Find("Player").transform.position = new Vector3(0, 1, 3);
        Do("hold E 0.02");
        AssertReset(carrot);
    }

    private static void AssertReset(GameObject veggie)
    {
        Assert.Equal(0f, Loading);
        Assert.False(StaticController.pull);
        Assert.False(Find("Player").GetComponent<Animator>().GetBool("Pull"));
        Assert.False(veggie.transform.GetChild(1).GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void TheGoldenCarrotGivesTheCrownAndTenSecondsOfInvincibility()
    {
        Spawn("GoldenCarrot", Position);
        Do("hold E 2.1");
        Assert.True(StaticController.invincible);
        Assert.NotNull(Find("Crown"));
        Spawn("GoldenCarrot", Position);
        // The second golden carrot is taken about seven seconds after the first. Being still
        // invincible about 19 seconds in means that pickup restarted the ten seconds, instead of
        // the first carrot's ten seconds running out.
        Do("hold - 5", "hold E 2.1", "hold - 9.8");
        Assert.True(StaticController.invincible);
        Do("hold - 0.4");
        Assert.False(StaticController.invincible);
        Assert.Null(Find("Crown"));
    }

    [Fact]
    public void ATrapHoldsThePlayerForTwoAndAHalfSecondsAndAnUntouchedOneGoesAfterFifteen()
    {
        // The near trap overlaps the player's start position, while the far one is out of reach,
        // so only its own fifteen-second limit removes it.
        GameObject trap = Spawn("Trap", new Vector3(0.5f, 0.5f, 0)), far = Spawn("Trap", new Vector3(-5, 0.5f, -5));
        Spawn("Carrot", trap.transform.position);
        Do("hold - 0.02");
        Assert.True(StaticController.trapped);
        Assert.Equal(trap.transform.position, Position);
        Assert.True(Find("Player").GetComponent<PlayerController>().animatorTrap.GetBool("TrapClose"));
        Do("hold WE 2");
        Assert.Equal(trap.transform.position, Position);
        Assert.False(StaticController.pull);
        // 0.02 + 2 + 0.6 makes 2.62 seconds, just past the two and a half.
        Do("hold - 0.6");
        Assert.False(StaticController.trapped);
        Assert.DoesNotContain(trap, GameObject.FindGameObjectsWithTag("Trap"));
        Assert.Contains(far, GameObject.FindGameObjectsWithTag("Trap"));
        // The total time is now 15.12 seconds, past the fifteen.
        Do("hold - 12.5");
        Assert.DoesNotContain(far, GameObject.FindGameObjectsWithTag("Trap"));
    }
}
