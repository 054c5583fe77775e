using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrapController : MonoBehaviour
{

    //Script for Trap behaviour

    //Methods

    private void Start()
    {

        //Timer for destroying these traps after 15 seconds
        StartCoroutine(WaitDestroy());
    }


    private void Update()
    {
        
    }

    //Finally destroy
    IEnumerator WaitDestroy()
    {
        // Each trap removes itself 15 seconds after it spawns.
        yield return new WaitForSeconds(15);
        Destroy(gameObject);
    }
}
