/*
 * Each frame aims orientation horizontally from the camera toward the player, then, unless pulling
 * or trapped, turns playerObj toward the input direction built from that orientation, which
 * PlayerMovementController also uses for its force.
 */
using UnityEngine;

public class ThirdPersonCameraController : MonoBehaviour
{
    //Fields

    //Unity stuff
    public Transform orientation;
    public Transform player;
    public Transform playerObj;
    public Rigidbody rb;
    public float rotationSpeed;

    //Methods

    private void Start()
    {
    }

    //Move around
    private void Update()
    {

        //Calculation
        Vector3 viewDir = player.position - new Vector3(transform.position.x, player.position.y, transform.position.z);
        orientation.forward = viewDir.normalized;
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        Vector3 inputDir = orientation.forward * vertical + orientation.right * horizontal;

        if (inputDir != new Vector3(0,0,0) && !StaticController.pull && !StaticController.trapped)
        {
            // Slerp covers only part of the turn per frame, so a higher rotationSpeed turns
            // faster.
            playerObj.forward = Vector3.Slerp(playerObj.forward, inputDir.normalized, Time.deltaTime * rotationSpeed);
        }
    }
}
