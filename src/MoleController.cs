using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class MoleController : MonoBehaviour
{
    //Fields

    //NavMesh stuff
    public NavMeshAgent agent;

    //Player position for checking
    public Transform player;

    //All types for ground and player
    public LayerMask whatIsGround, whatIsPlayer;

    //Animator and Sounds, popSound when moles pop up, death sound where moles eat plant
    public Animator animator;
    public AudioSource popSound, deathSound;

    //WalkPoints for Random movement
    public Vector3 walkPoint;
    bool walkPointSet;
    public float walkPointRange;

    //For the waiting time in attacki
    public float timeBetweenAttacks;
    bool alreadyAttacked;
    float timer;
    float timeToSearch = 20;
    bool isWhile;

    //Ranges for seeing and attacking the player
    public float sightRange, attackRange;
    public bool playerInSightRange, playerInAttackRange;

    //Mole state
    private bool isUp = true;

    //Methods
    private void Awake()
    {

        // Speed is read once when the mole is created, so changing the difficulty later only
        // affects moles spawned after that.
        GetComponent<NavMeshAgent>().speed = StaticController.speedMole;
        player = GameObject.Find("Player").transform;
        agent = GetComponent<NavMeshAgent>();
    }

    //At the start chooses a random point and moves towards it, then moves towards points until it is near a player
    private void Update()
    {

        //Checking for player
        playerInSightRange = Physics.CheckSphere(transform.position, sightRange, whatIsPlayer);
        // Attack range is expected to be inside sight range; attack is only handled when the
        // player is also in sight.
        playerInAttackRange = Physics.CheckSphere(transform.position, attackRange, whatIsPlayer);

        if (!playerInSightRange && !playerInAttackRange)
        {
            Patrolling();
        }
        
        // This is not an else of the patrol branch, but the conditions exclude each other, so only
        // one branch runs per frame.
        if(playerInSightRange && !playerInAttackRange)
        {
            animator.SetBool("Search", false);
            ChasePlayer();
        }
        else if(playerInSightRange && playerInAttackRange)
        {
            AttackPlayer();
        }
    }

    private void ChasePlayer()
    {
        animator.SetBool("Search", false);
        agent.SetDestination(player.position);
    }

    //Search for a free spot to chose
    private void SearchWalkPoint()
    {
        float randomZ = Random.Range(-walkPointRange, walkPointRange);
        float randomX = Random.Range(-walkPointRange, walkPointRange);

        walkPoint = new Vector3(transform.position.x + randomX, transform.position.y, transform.position.z + randomZ);

        // A point is accepted only if ground lies within 2 units below it; otherwise walkPointSet
        // stays false and a new point is tried next frame.
        if (Physics.Raycast(walkPoint, -transform.up, 2f, whatIsGround))
        {
            walkPointSet = true;
        }
    }

    //Moving
    private void Patrolling()
    {

        //Check if he wasnt in while loop
        if (!isWhile)
        {
            // Patrol alternates two phases: while up, the mole plays the search animation once
            // through the coroutine; once down, it walks to a random point and pops up again on
            // arrival.
            if (isUp && !isWhile)
            {
                
                animator.SetBool("Search", true);
                WhileLoop();
            }

            else if (!isUp && !isWhile)
            {
                timer = 0;
                if (!walkPointSet)
                {
                    SearchWalkPoint();
                }
                if (walkPointSet)
                {
                    agent.SetDestination(walkPoint);
                }

                //Checks for distance from the current pos to new pos
                Vector3 distanceToWalkPoint = transform.position - walkPoint;


                // Arrival counts as within 1 unit, measured in all three axes, so walk points at
                // the mole's own height are expected.
                if (distanceToWalkPoint.magnitude < 1f)
                {
                    walkPointSet = false;
                    isUp = true;
                    isWhile = false;
                }
            }
        }
    }

    //Starts the loop
    void WhileLoop()
    {
        if (!isWhile)
        {
            // Set before the coroutine starts so later frames in Patrolling do not start a second
            // one.
            isWhile = true;
            timer = 0;
            StartCoroutine(ShowHead());
        }        
    }

    //while loop for showing the head
    IEnumerator ShowHead()
    {
        // Two seconds of searching, then the pop sound, then two more seconds before the mole goes
        // down and starts walking.
        yield return new WaitForSeconds(2);
        popSound.Play();
        animator.SetBool("Search", false);
        yield return new WaitForSeconds(2);
        timer = 0;
        isWhile = false;
        isUp = false;
    }
    
    //Attack if it's not alreadyAttacked, if we aren't invincible we die
    private void AttackPlayer()
    {
        // Stops the agent by making its destination its current position.
        agent.SetDestination(transform.position);

        transform.LookAt(player);

        if (!alreadyAttacked)
        {
            if (!StaticController.invincible)
            {
                deathSound.Play();
                // The game-over scene is loaded before the player is destroyed; the scene change
                // is processed later in the frame, so the rest of this method still runs.
                SceneManager.LoadScene(2);
                Destroy(player.gameObject);
            }           

            alreadyAttacked = true;
            // While invincible, the mole still waits timeBetweenAttacks before it can strike
            // again.
            Invoke(nameof(ResetAttack), timeBetweenAttacks);
        }
    }
    private void ResetAttack()
    {
        alreadyAttacked = false;
    }

    //DrawGlobes for attack range and sight range
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, attackRange);
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, sightRange);
    }
}
