using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu and tutorial buttons; difficulty is passed to the game scene through the static fields of
/// StaticController, which survive scene loads.
/// </summary>
public class ButtonController : MonoBehaviour
{

    //Fields

    //Tutorial Panel
    public GameObject tutorial;
    //Tutorial UI in game
    public GameObject tutorialUI;

    //Methods
    private void Start()
    {
        
    }

    //Update is called once per frame
    private void Update()
    {
        
    }

    //Buttons

    //Start the game with the default difficulty
    public void StartGame()
    {
        // Loads the game scene with whatever speeds are already in StaticController, so a
        // previously chosen difficulty carries over.
        SceneManager.LoadScene(1);
    }

    //Opens Tutorial Screen
    public void StartTutorial()
    {
        tutorial.SetActive(true);
    }

    public void QuitTut()
    {
        // Same values as Easy, so leaving the tutorial starts an easy run.
        StaticController.speedMole = 4;
        StaticController.hungerSpeed = 1;
        SceneManager.LoadScene(1);
    }

    //Chooses and changes the difficulty, starts the game
    public void Easy()
    {
        StaticController.speedMole = 4;
        StaticController.hungerSpeed = 1;
        SceneManager.LoadScene(1);
    }

    public void Medium()
    {
        StaticController.speedMole = 5;
        StaticController.hungerSpeed = 1;
        SceneManager.LoadScene(1);
    }

    public void Hard()
    {
        // Hard raises both mole speed and hunger drain; hunger at 1.5 per second empties a full
        // bar of 100 in about 67 seconds.
        StaticController.speedMole = 5.5f;
        StaticController.hungerSpeed = 1.5f;
        SceneManager.LoadScene(1);
    }

    //Goes back to Menu, used by Back Button
    public void StartMenu()
    {
        SceneManager.LoadScene(0);
    }

    //Closes the application
    public void Quit()
    {
        Application.Quit();
    }

    //Quits the tutorial
    public void QuitTutorial()
    {
        tutorialUI.SetActive(false);
    }
}
