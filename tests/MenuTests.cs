/*
 * Drives the menu's buttons by name and checks which scene is loaded, plus the mole speed and
 * hunger drain that each difficulty sets. Each test starts from the menu that the base class
 * constructor loads.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartGameKeepsTheChosenSpeeds()
    {
        // Hard is picked before going back through StartMenu, so the later StartGame must keep
        // Hard's speeds instead of resetting them.
        Do("click Hard", "click StartMenu", "click StartGame", "hold - 1");
        Assert.Equal(1, Engine.loadedScene);
        Assert.Equal(98.5f, StaticController.hunger, 2);
        Assert.Equal(5.5f, Find("Mole(Clone)").GetComponent<NavMeshAgent>().speed);
    }

    [Theory]
    [InlineData("Easy", 4, 1)]
    [InlineData("Medium", 5, 1)]
    [InlineData("Hard", 5.5, 1.5)]
    public void DifficultySetsTheSpeedsAndStartsTheGame(string button, float moleSpeed, float hungerSpeed)
    {
        Do("click " + button, "hold - 1");
        Assert.Equal(1, Engine.loadedScene);
        // One second of play drains one hungerSpeed, so Hard gives 100 - 1.5 = 98.5.
        Assert.Equal(100 - hungerSpeed, StaticController.hunger, 2);
        Assert.Equal(moleSpeed, Find("Mole(Clone)").GetComponent<NavMeshAgent>().speed);
    }

    [Fact]
    public void TutorialShowsStartsAnEasyGameAndHides()
    {
        Do("click Hard", "click StartMenu", "click StartTutorial");
        Assert.NotNull(Find("Tutorial"));
        Do("click QuitTut");
        Assert.Equal(1, Engine.loadedScene);
        // These are Easy's values from the cases above, even though Hard was chosen first.
        Assert.Equal(4f, StaticController.speedMole);
        Assert.Equal(1f, StaticController.hungerSpeed);
        Assert.NotNull(Find("TutorialUI"));
        Do("click QuitTutorial");
        Assert.Null(Find("TutorialUI"));
    }

    [Fact]
    public void StartMenuGoesBackAndQuitEnds()
    {
        Do("click StartGame", "click StartMenu");
        Assert.Equal(0, Engine.loadedScene);
        Do("click StartGame", "click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void HungerDrainsShowsOnTheBarAndEndsTheGameAtZero()
    {
        Do("click Hard", "hold - 2");
        Assert.Equal(97f, StaticController.hunger, 2);
        Assert.Equal(0.97f, Find("HungerBar").transform.localScale.x, 3);
        StaticController.hunger = 0.02f;
        // At Hard's 1.5 per second, 0.04 seconds drains 0.06, which is more than the 0.02 left, so
        // scene 2 must load.
        Do("hold - 0.04");
        Assert.Equal(2, Engine.loadedScene);
    }
}
