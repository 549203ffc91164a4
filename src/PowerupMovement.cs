/*
 * Spins the object about the vertical axis at 30 degrees per second and bobs it between two world
 * heights, reversing direction at each boundary.
 */
using UnityEngine;

public class PowerupMovement : MonoBehaviour
{
    public float movementSpeed = 1.2f;

    /// <summary>
    /// These defaults start the object rising when it begins between the two boundaries, before
    /// either boundary check has fired.
    /// </summary>
    public bool reachedBottom = true;
    public bool reachedTop = false;

    public int boundariesTop = 6;
    public int boundariesBottom = 3;

    private void FixedUpdate() {

        transform.Rotate(new Vector3(0f,30f,0f) * Time.deltaTime);

        //Top and bottom boundaries for powerup movement
        if (transform.position.y <= boundariesBottom) {
            reachedBottom = true;
            reachedTop = false;
        }
        if (transform.position.y >= boundariesTop) {
            reachedTop = true;
            reachedBottom = false;
        }

        if (reachedBottom) {
            transform.Translate(0f, movementSpeed * Time.deltaTime, 0f, Space.World);
        }
        if (reachedTop) {
            transform.Translate(0f, -movementSpeed * Time.deltaTime, 0f, Space.World);
        }
    }
}
