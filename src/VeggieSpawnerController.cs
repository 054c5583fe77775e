using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VeggieSpawnerController : MonoBehaviour
{

    //Fields

    //All types of veggies inside, Carrot, Chilli, Tomato, dead Tomato, GoldenCarrot
    public GameObject[] typesOfVeggies;
    //Four different parts of the field were the spawn happens, inside the parent are the points where we spawn inside
    public GameObject[] grounds;

    //Mole object
    public GameObject mole;

    //Time for the waves and moles
    private float times = 0;

    //Methods
    private void Awake()
    {
        //reset score and hunger when we start the scene
        StaticController.score = 0;
        // The static values would otherwise carry over from the previous run.
        StaticController.hunger = StaticController.maxHunger;
    }
    private void Start()
    {

        //Start the veggies and moles to spawn
        StartCoroutine(SpawnWave());
        StartCoroutine(SpawnMole());
    }

    IEnumerator SpawnWave()
    {

        //Infinite spawning
        while (true)
        {
            //choose random 
            int chosenGround = Random.Range(0, grounds.Length);
            int chosenVeggie = Random.Range(0, typesOfVeggies.Length);
            // Spawn points are the children of each ground's first child; a point holding a child
            // already has a vegetable.
            int chosenChild = Random.Range(0, grounds[chosenGround].transform.GetChild(0).transform.childCount);

            //If the ground has no spawn points or the target spawn already has a veggie, we reroll again on the next frame
            while (grounds[chosenGround].transform.childCount == 0 || grounds[chosenGround].transform.GetChild(0).transform.GetChild(chosenChild).transform.childCount >= 1)
            {
                yield return null;
                chosenGround = Random.Range(0, grounds.Length);
                chosenVeggie = Random.Range(0, typesOfVeggies.Length);
                chosenChild = Random.Range(0, grounds[chosenGround].transform.GetChild(0).transform.childCount);
            }

            //Spawning
            // Traps are not parented, so they never occupy a spawn point.
            GameObject veggie = Instantiate(typesOfVeggies[chosenVeggie], grounds[chosenGround].transform.GetChild(0).transform.GetChild(chosenChild).transform.position, Quaternion.identity);

            //We don't want to change the scale of the trap
            if(veggie.tag != "Trap")
            {

                //Makes him a child of the spawn position
                veggie.transform.parent = grounds[chosenGround].transform.GetChild(0).transform.GetChild(chosenChild);

                //Change transform Veggie and things behind
                float ScaleNumber = Random.Range(0.4f, 0.8f);
                // A scale of 0.4 to 0.8 multiplies pull time and score by 1.4 to 1.8; for example,
                // score 10 at 0.5 becomes 15, truncated.
                veggie.GetComponent<VeggieController>().timeForPull = veggie.GetComponent<VeggieController>().timeForPull * (1 + ScaleNumber);
                veggie.GetComponent<VeggieController>().gainedScore = (int)(veggie.GetComponent<VeggieController>().gainedScore * (1 + ScaleNumber));
                veggie.transform.localScale = new Vector3(ScaleNumber, ScaleNumber, ScaleNumber);
            }

            //Timer for the next spawn
            yield return new WaitForSeconds(Random.Range(3,6));
        }
    }

    //Mole spawner just spawns a new mole in the center every certain amount of time, after the first spawn the wait grows to two minutes and stays there
    IEnumerator SpawnMole()
    {
        while (true)
        {

            times++;
            if (times >= 2)
            {
                // The first mole is followed by a 60-second wait; after that the wait is capped at
                // 120 seconds.
                times = 2;
            }

            Instantiate(mole, new Vector3(0, 0.762f, -26.08f), Quaternion.identity);
            yield return new WaitForSeconds(60 * times);
            
        }
    }
}
