/*
 * Checks the parts of the world that run on their own during a game: vegetable lifetimes, the
 * spawner's waves, mole arrivals, a mole's search, chase and attack, the mole's gizmos and the
 * Trail in scene 3. Tests mostly let set seconds pass, then count objects by tag or read
 * StaticController fields, the loaded scene and the captured error output.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WorldTests : GameTest
{
    //Methods
    private static GameObject[] Veggies => GameObject.FindGameObjectsWithTag("Veggie");

    private static GameObject[] Traps => GameObject.FindGameObjectsWithTag("Trap");

    private static GameObject[] Moles => GameObject.FindGameObjectsWithTag("Mole");

    [Fact]
    public void AVegetableRemovesItselfAfterItsTimeForDestroy()
    {
        Do("click Easy");
        GameObject carrot = Spawn("Carrot", new Vector3(-5, 0.5f, -5));
        // The carrot is placed away from the player so that no pull ends it; it must outlast 19.9
        // seconds and be gone by 20.1.
        Do("hold - 19.9");
        Assert.Contains(carrot, Veggies);
        Do("hold - 0.2");
        Assert.DoesNotContain(carrot, Veggies);
    }

    [Fact]
    public void WavesPutScaledVegetablesOnFreeSpawnPointsAndTrapsAsTheyAre()
    {
        StaticController.score = 7;
        StaticController.hunger = 3;
        // Stale score and hunger are set first so the reset on starting shows: score 0, and hunger
        // 100 minus 0.02 seconds at Easy's 1 per second.
        Do("click Easy", "hold - 0.02");
        Assert.Equal(0, StaticController.score);
        Assert.Equal(99.98f, StaticController.hunger, 2);
        Assert.Equal(1, Veggies.Length + Traps.Length);
        Do("hold - 2.9");
        Assert.Equal(1, Veggies.Length + Traps.Length);
        Do("hold - 2.2");
        Assert.Equal(2, Veggies.Length + Traps.Length);
        Do("hold - 35");
        foreach (GameObject veggie in Veggies)
        {
            VeggieController controller = veggie.GetComponent<VeggieController>();
            VeggieController prefab = Prefab(veggie.name.Replace("(Clone)", "")).GetComponent<VeggieController>();
            float scale = veggie.transform.localScale.x;
            Assert.InRange(scale, 0.4f, 0.8f);
            Assert.Equal("SpawnPoints", veggie.transform.parent.parent.name);
            Assert.Equal(1, veggie.transform.parent.childCount);
            // A spawned vegetable's pull time and score grow with its scale. For example, scale
            // 0.5 gives 1.5 times the prefab's values, with the score cut to an int.
            Assert.Equal(prefab.timeForPull * (1 + scale), controller.timeForPull, 4);
            Assert.Equal((int)(prefab.gainedScore * (1 + scale)), controller.gainedScore);
        }
        Assert.NotEmpty(Traps);
        Assert.All(Traps, trap => Assert.True(trap.transform.parent == null && trap.transform.localScale == new Vector3(1, 1, 1)));
        // Gives every spawn point a child so that none is free for the next wave.
        foreach (GameObject ground in Find("Spawner").GetComponent<VeggieSpawnerController>().grounds)
        {
            for (int i = 0; i < ground.transform.GetChild(0).childCount; i++)
            {
                new GameObject("Taken").transform.parent = ground.transform.GetChild(0).GetChild(i);
            }
        }
        // The six seconds of play run on a task that must finish within five seconds of real time,
        // so the spawner must not keep looking for a free point without end.
        Assert.True(System.Threading.Tasks.Task.Run(() => Do("hold - 6")).Wait(5000));
    }

    [Fact]
    public void MolesComeFromTheHoleAtTheStartSixtySecondsLaterAndThenEveryHundredAndTwenty()
    {
        Do("click Easy", "hold - 0.02");
        // Turning off hunger drain keeps the three simulated minutes below from ending the game
        // through hunger.
        StaticController.hungerSpeed = 0;
        Find("Player").layer = 0;
        Assert.Equal(new Vector3(0, 0.762f, -26.08f), Assert.Single(Moles).transform.position);
        Assert.Equal(4f, Moles[0].GetComponent<NavMeshAgent>().speed);
        // Times add up from the 0.02: 59.92 and 60.12 bracket the second mole at 60 seconds, and
        // 179.92 and 180.12 bracket the third mole 120 seconds later.
        Do("hold - 59.9");
        Assert.Single(Moles);
        Do("hold - 0.2");
        Assert.Equal(2, Moles.Length);
        Do("hold - 119.8");
        Assert.Equal(2, Moles.Length);
        Do("hold - 0.2");
        Assert.Equal(3, Moles.Length);
    }

    [Fact]
    public void AMoleFarFromThePlayerSearchesPopsUpAndWalksToPointsOverGround()
    {
        Do("click Medium", "hold - 1");
        GameObject mole = Assert.Single(Moles);
        Animator animator = mole.GetComponent<Animator>();
        Assert.True(animator.GetBool("Search"));
        Do("hold - 1.1");
        Assert.Contains("AudioSource.Play pop on Mole(Clone)", errors.ToString());
        Assert.False(animator.GetBool("Search"));
        Vector3 hole = mole.transform.position;
        Do("hold - 2");
        Assert.NotEqual(hole, mole.transform.position);
        // Advances in steps of 0.1 seconds, for at most ten seconds, until the mole searches
        // again.
        for (int step = 0; step < 100 && !animator.GetBool("Search"); step++)
        {
            Do("hold - 0.1");
        }
        Assert.True(animator.GetBool("Search"));
        // When the mole searches again at the end of a walk, it must stand within 2 units above
        // something on layer 6.
        Assert.True(Physics.Raycast(mole.transform.position, new Vector3(0, -1, 0), 2, 1 << 6));
    }

    [Fact]
    public void AMoleChasesThePlayerInSightAndEatsItInAttackRange()
    {
        Do("click Hard", "hold - 0.02");
        GameObject mole = Spawn("Mole", new Vector3(0, 0.762f, -8));
        Do("hold - 0.5");
        // At Hard's speed of 5.5, half a second covers 2.75 units from z = -8 toward the player,
        // to about -5.25.
        Assert.InRange(mole.transform.position.z, -6, -4);
        Do("hold - 1");
        Assert.Contains("AudioSource.Play death on Mole(Clone)", errors.ToString());
        Assert.Equal(2, Engine.loadedScene);
    }

    [Fact]
    public void AnInvinciblePlayerSurvivesAndTheMoleStrikesOnceEachTimeBetweenAttacks()
    {
        Do("click Hard", "hold - 0.02");
        StaticController.invincible = true;
        // The mole is 1.5 units away, inside the attack range of 2 drawn in the gizmo test.
        Spawn("Mole", new Vector3(0, 0.762f, -1.5f));
        Do("hold - 1");
        Assert.NotNull(Find("Player"));
        StaticController.invincible = false;
        Do("hold - 0.9");
        // The next strike must wait out the time between attacks, so the scene changes only
        // between 1.92 and 2.12 seconds after the mole appears.
        Assert.Equal(1, Engine.loadedScene);
        Do("hold - 0.2");
        Assert.Equal(2, Engine.loadedScene);
    }

    [Fact]
    public void GizmosDrawTheMolesAttackRangeInRedAndItsSightRangeInYellow()
    {
        Do("click Easy", "hold - 0.02", "gizmos");
        Assert.Contains("Gizmos.DrawWireSphere (0, 0.76, -26.08) radius 2 RGBA(1, 0, 0, 1)", errors.ToString());
        Assert.Contains("Gizmos.DrawWireSphere (0, 0.76, -26.08) radius 10 RGBA(1, 1, 0, 1)", errors.ToString());
    }

    [Fact]
    public void TheTrailMovesBySpeedWithTheAxesAndStaysAtGroundLevel()
    {
        Engine.Load(3);
        Do("hold D 1");
        Assert.Equal(100, Find("Trail").transform.position.x, 3);
        Assert.Equal(0, Find("Trail").transform.position.y);
    }
}
