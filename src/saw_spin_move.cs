/*
 * Moves a saw along world z between two boundaries each frame. It spins the saw one way in world
 * space while moving forward and the opposite way on the way back.
 */
using UnityEngine;

public class saw_spin_move : MonoBehaviour
{
    bool reachedLeft = true;
    bool reachedRight = false;

    public int movementSpeed = 5;

    public int rotationSpeedX = 2000;
    public int rotationSpeedY;
    public int rotationSpeedZ;

    public int boundariesLeft = -80;
    public int boundariesRight = -30;

    //Test macro for setting speed to certain parameter in case of higher speed to avoid physic glitches
    private void Start() {
        // Any speed of 35 or more is clamped to 35 once, before the first frame.
        if(movementSpeed >= 35) {
            movementSpeed = 35;
        }
    }

    void Update()
    {
        if (transform.position.z <= boundariesLeft) {
            reachedLeft = true;
            reachedRight = false;
        }
        if(transform.position.z >= boundariesRight) {
            reachedRight = true;
            reachedLeft = false;
        }

        // With the default speed of 5 and a range of -80 to -30, one pass covers 50 units in about
        // 10 seconds while spinning 2000 degrees per second on x.
        if(reachedLeft){
            transform.Translate(0f, 0f, movementSpeed * Time.deltaTime,Space.World);
            transform.Rotate(new Vector3(rotationSpeedX,rotationSpeedY,rotationSpeedZ) * Time.deltaTime, Space.World);
        }
        if (reachedRight) {
            transform.Translate(0f, 0f, -movementSpeed * Time.deltaTime, Space.World);
            transform.Rotate(new Vector3(-rotationSpeedX, -rotationSpeedY, -rotationSpeedZ) * Time.deltaTime, Space.World);
        }

        

    }
}
