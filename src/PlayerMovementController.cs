/*
 * Reads raw movement axes every frame and, in each physics step, accelerates the rigidbody along
 * the orientation's forward and right unless StaticController reports the player trapped or
 * pulling. Releasing all keys makes the body kinematic, which halts it.
 */
using UnityEngine;

public class PlayerMovementController : MonoBehaviour
{
    //Fields
    #region Unitywise
    [Header("Movement")]
    public float moveSpeed;
    public Transform orientation;
    public Animator animator;
    #endregion

    private float horizontal;
    private float vertical;

    //Direction, where are we turning right now?
    private Vector3 moveDir;

    //Sounds
    public AudioSource movementSound;
    private Rigidbody rb;

    //Methods

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.freezeRotation = true;
    }

    private void Update()
    {
        MyInput();
    }

    private void FixedUpdate()
    {
        if (!StaticController.trapped && !StaticController.pull)
        {
            MovePlayer();
        }
    }

    //Moving input + animations
    private void MyInput()
    {

        horizontal = Input.GetAxisRaw("Horizontal");
        vertical = Input.GetAxisRaw("Vertical");
        rb.drag = 2.5f;

        //Check if we moved
        if (horizontal == 0 && vertical == 0)
        {
            animator.SetBool("Idle", true);
            // A kinematic body ignores forces, so the player stops at once instead of sliding
            // under drag.
            rb.isKinematic = true;
        } else
        {
            animator.SetBool("Idle", false);
            rb.isKinematic = false;
        }
    }

    //Move the player
    private void MovePlayer()
    {
        //Calculation
        moveDir = orientation.forward * vertical + orientation.right * horizontal;
        // Normalizing keeps diagonal input as strong as one axis; with moveSpeed 7 the
        // acceleration is 70.
        rb.AddForce(moveDir.normalized * moveSpeed * 10f, ForceMode.Acceleration);
    }
}
