/*
 * Slides the object back and forth between two world z boundaries, with any starting speed of 35
 * or more capped at 35.
 */
using UnityEngine;

public class movingBar_Movement : MonoBehaviour
{
    bool reachedLeft = true;
    bool reachedRight = false;
    public int movementSpeed = 20;

    public int boundariesLeft = 40;
    public int boundariesRight = 60;

    //Test macro for setting speed to certain parameter in case of higher speed to avoid physic glitches
    private void Start() {
        if (movementSpeed >= 35) {
            movementSpeed = 35;
        }
    }


    private void FixedUpdate() {
        if (transform.position.z <= boundariesLeft) {
            reachedLeft = true;
            reachedRight = false;
        }
        if (transform.position.z >= boundariesRight) {
            reachedRight = true;
            reachedLeft = false;
        }

        if (reachedLeft) {
            // Translate moves in local space while the bounds are tested on world z, so this
            // relies on the object's local z lining up with world z.
            transform.Translate(0f, 0f, movementSpeed * Time.deltaTime);
        }
        if (reachedRight) {
            transform.Translate(0f, 0f, -movementSpeed * Time.deltaTime);
        }
    }

}
