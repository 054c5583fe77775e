using UnityEngine;

//For the testing scene, not used in main game, to test out the trail
public class TestTrailMovement : MonoBehaviour
{
    float xMovement;
    float zMovement;
    public float speed = 100f;

    private void Update()
    {
        xMovement = Input.GetAxis("Horizontal");
        zMovement = Input.GetAxis("Vertical");

        // Y is forced to 0 each frame; movement uses smoothed axes scaled by deltaTime.
        transform.position = new Vector3(transform.position.x + (xMovement * speed * Time.deltaTime),0, transform.position.z + (zMovement * speed * Time.deltaTime));
    }
}
