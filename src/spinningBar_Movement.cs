/*
 * Each physics step rotates the object by the set degrees per second about each local axis.
 */
using UnityEngine;

public class spinningBar_Movement : MonoBehaviour
{
    public int rotationSpeedX;
    public int rotationSpeedY = 45;
    public int rotationSpeedZ;

    void FixedUpdate() {
        transform.Rotate(new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ) * Time.deltaTime);
    }
}
