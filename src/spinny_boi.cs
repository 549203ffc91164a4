/*
 * Each physics step turns the object about its local up axis at a fixed 30 degrees per second.
 */
using UnityEngine;

public class spinny_boi : MonoBehaviour
{
    public int rotationSpeedX;
    public int rotationSpeedY;
    public int rotationSpeedZ = 30;

    public Rigidbody rb;
    public float rollingSpeed = 30f;

    void FixedUpdate() {
        transform.Rotate(Vector3.up * 30f * Time.deltaTime);
    }
}
