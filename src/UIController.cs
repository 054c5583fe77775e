using TMPro;
using UnityEngine;

public class UIController : MonoBehaviour
{
    //field
    public TextMeshProUGUI highscore;

    //method
    //Set Highscore setter for the UI
    public void SetHighscore(int score)
    {
        // Shows the current run's score under the highscore label.
        highscore.text = "Highscore: " + score.ToString();
    }
}
