/*
 * When the player enters this trigger, it switches the linked Powerups to item 2, the speed
 * booster.
 */
using UnityEngine;

public class PickupSpeedBooster : MonoBehaviour
{
    public Powerups powerup;

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player") {
            powerup.itemID = 2;
        }
    }
}
