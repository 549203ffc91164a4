/*
 * When the player enters this trigger, it switches the linked Powerups to item 1, the jetpack.
 */
using UnityEngine;

public class PickupJetpack : MonoBehaviour
{
    public Powerups powerup;
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player") {
            powerup.itemID = 1;
        }
    }
}
