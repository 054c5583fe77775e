using UnityEngine;

/// <summary>
/// Static fields keep their values across scene loads and are reset by the scripts that load with
/// each scene.
/// </summary>
public static class StaticController
{

    //Controller for all static variables

    //Fields

    //Highscore
    public static int score = 0;

    //If we are trapped bool
    public static bool trapped = false;

    //If we are pulling bool
    public static bool pull = false;

    //Hunger
    public static float hunger = 100f;
    public static float maxHunger = 100f;

    //If we are invincible bool
    public static bool invincible = false;

    //What is the hunger speed dependent on default difficulty
    public static float hungerSpeed = 1.5f;

    //What mole speed dependent on default difficulty
    public static float speedMole = 5f;

    //Methods
    public static void AddScore(int _score)
    {
        score += _score;
    }

    //GetScore for UI, unused
    public static int GetScore()
    {
        return score;
    }
}
