/*
 * Launches the player through its jump pad method when the player enters a trigger on an object
 * tagged Jumppad.
 */
using UnityEngine;

public class jumpPad : MonoBehaviour
{
    public Player_Movement player;

    public Collider pad;
    

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player" && gameObject.tag == "Jumppad") {
            player.jump_pad();
        }
    }

   
}
