using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VeggieController : MonoBehaviour
{

    //Fields
    //For assign in inspector
    public string type;

    //different timer
    public float timeForPull;
    public float timeForDestroy;
    //Gained score for hunger and highscore
    public int gainedScore;

    private float timer;

    //Methods

    //Start the aging process - we start this once after the spawning is finished
    private void Start()
    {
        StartCoroutine(Aging());
    }

    private void Update()
    {
        
    }
    
    //Ages the veggie with deltaTime every frame and destroys it once timeForDestroy is over
    IEnumerator Aging()
    {
        // Counts up once per frame; when timeForDestroy is passed, the object is destroyed and the
        // loop ends with the object.
        while (timer <= timeForDestroy)
        {

            //While in timer and not over the timer for destroy add Deltatime
            //When its over interrupt and restart time
            timer = timer + Time.deltaTime;
            if (timer > timeForDestroy)
            {
                Destroy(gameObject);
                // The reset keeps the loop condition true until the destroy takes effect.
                timer = 0;
            }
            yield return null;
        }
    }
}
