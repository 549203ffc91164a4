/*
 * Keeps the camera at a fixed world height and a fixed distance behind the player, aimed at it,
 * and pulls it further back while C is held.
 */
using UnityEngine;

public class Camera_Follow : MonoBehaviour
{
    public Transform player;

    public int offset_y = 20;
    public int offset_z = -10;

    public int zoomOutFactor = 2;

    private void FixedUpdate() {
        transform.position = new Vector3(player.position.x, offset_y, player.position.z + offset_z);
        transform.LookAt(player.transform.position);

        if (Input.GetKey("c")) {
            // Scales both offsets, so with the defaults 20 and -10 and a factor of 2 the camera
            // sits at height 40, 20 units behind the player.
            transform.position = new Vector3(player.position.x, offset_y * zoomOutFactor, player.position.z + offset_z * zoomOutFactor);
        }
    }
}
