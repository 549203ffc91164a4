/*
 * When the player enters this trigger, it switches the linked Powerups to item 3, the hamburger.
 */
using UnityEngine;

public class PickupHamburger : MonoBehaviour
{
    public Powerups powerup;

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player") {
            powerup.itemID = 3;
        }
    }
}
