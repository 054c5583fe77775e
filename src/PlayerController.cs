using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    //Fields

    //Pull Infos 
    private float timeToPull;
    private float timer;
    private float ePush;

    //Hunger UI, transform on x = hunger
    public GameObject hungerUI;

    //Sounds
    public AudioSource popSound;

    //UIController for display the score
    public GameObject UIController;

    //UI bar for loading
    public GameObject UILoading;

    //Animator Player and Trap
    public Animator animator;
    public Animator animatorTrap;

    //The running end of the invincibility
    private Coroutine invincibleEnd;

    //Methods

    private void Awake()
    {
        // Static state outlives the scene, so the flags from a previous run are cleared here.
        StaticController.invincible = false;
        StaticController.pull = false;
        StaticController.trapped = false;
    }

    //Hunger is updated every frame, we die when it runs out
    private void Update()
    {
        //setting hunger
        if (StaticController.hunger > 0)
        {
            StaticController.hunger = StaticController.hunger - Time.deltaTime * StaticController.hungerSpeed;
            // The bar width is the hunger fraction; for example, hunger 50 of 100 gives an x scale
            // of 0.5.
            hungerUI.transform.localScale = new Vector3(StaticController.hunger / StaticController.maxHunger, hungerUI.transform.localScale.y, hungerUI.transform.localScale.z);
        }
        else
        {
            //Die
            UnityEngine.SceneManagement.SceneManager.LoadScene(2);
        }

        if (StaticController.invincible && invincibleEnd == null)
        {
            // One 10-second coroutine ends invincibility; a new golden carrot starts it again.
            invincibleEnd = StartCoroutine(DestroyInvincible());
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Veggie")
        {

            //Setting the UI Veggie type off
            other.transform.GetChild(1).transform.GetChild(2).gameObject.SetActive(false);

        }

        //Other pull reset stuff
        StaticController.pull = false;
        // Leaving any trigger resets pulling, not only leaving a vegetable.
        UILoading.GetComponent<Slider>().value = 0;
        timer = 0;
        animator.SetBool("Pull", false);
    }

    //Main pull logic
    private void OnTriggerStay(Collider other)
    {

        if (other.tag == "Veggie")
        {

            //Pull vegetable animation and activate UI
            if (Input.GetKey(KeyCode.E) && !StaticController.trapped)
            {
                other.transform.GetChild(1).transform.GetChild(2).gameObject.SetActive(true);
                StaticController.pull = true;

                if (!animator.GetBool("Pull"))
                {
                    animator.SetBool("Pull", true);
                }

                //Calculate the UI Bar for the pull
                timer = timer + Time.deltaTime;
                // The slider runs from 0 to 1 over timeForPull seconds.
                UILoading.GetComponent<Slider>().value = timer / other.GetComponent<VeggieController>().timeForPull;
                
                //Fill the slider until it is full, pop the vegetable and add the score
                if (timer > other.GetComponent<VeggieController>().timeForPull)
                {
                    
                    popSound.Play();
                    animator.SetBool("Pull", false);
                    StaticController.pull = false;
                    StaticController.AddScore(other.GetComponent<VeggieController>().gainedScore);
                    UIController.GetComponent<UIController>().SetHighscore(StaticController.score);
                    // Destroy takes effect at the end of the frame, so other is still read below
                    // for hunger and the golden carrot check.
                    Destroy(other.gameObject);
                    timer = 0;

                    //Update the hunger with the score from the gainedscore
                    StaticController.hunger = StaticController.hunger + other.GetComponent<VeggieController>().gainedScore;
                    // Hunger is capped at maxHunger.
                    if (StaticController.hunger > StaticController.maxHunger)
                    {
                        StaticController.hunger = StaticController.maxHunger;
                    }

                    UILoading.GetComponent<Slider>().value = 0;

                    //GoldenCarrot - Start invincible
                    if(other.name == "GoldenCarrot" || other.name == "GoldenCarrot(Clone)")
                    {

                        //SetActive turns on the crown, says to the player he's invincible
                        transform.GetChild(2).gameObject.SetActive(true);
                        if (invincibleEnd != null)
                        {
                            StopCoroutine(invincibleEnd);
                            invincibleEnd = null;
                        }
                        // Unity names spawned copies with a "(Clone)" suffix, so both the placed
                        // and the spawned golden carrot match.
                        StaticController.invincible = true;
                    }
                }
            }

           //Reset for slider + animation
            if (!Input.GetKey(KeyCode.E))
            {
                StaticController.pull = false;
                UILoading.GetComponent<Slider>().value = 0;
                timer = 0;
                animator.SetBool("Pull", false);

                //UI OFF
                other.transform.GetChild(1).transform.GetChild(2).gameObject.SetActive(false);
            }
        }

        //Destroy everything else we touch after 2.5 seconds
        else
        {
            // Runs on every frame spent inside the trigger, so many delayed destroys are queued;
            // after 2.5 seconds they also release the trap.
            StartCoroutine(WaitDestroy(other.gameObject));
        }

    }

    //Also for destroying those objects
    IEnumerator WaitDestroy(GameObject other)
    {
        yield return new WaitForSeconds(2.5f);
        StaticController.trapped = false;
        Destroy(other);
    }

    //Waits till invincible finished
    //Show on log this destruction is used
    IEnumerator DestroyInvincible()
    {
        Debug.Log(StaticController.invincible);
        yield return new WaitForSeconds(10);
        StaticController.invincible = false;
        transform.GetChild(2).gameObject.SetActive(false);
    }

    //When we got trapped
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Trap")
        {
            // Blocks movement, turning and pulling until WaitDestroy clears it.
            StaticController.trapped = true;

            //We gotcha
            animatorTrap.SetBool("TrapClose", true);

            //Snap the player to the trap position
            transform.position = other.transform.position;
        }
    }

}
