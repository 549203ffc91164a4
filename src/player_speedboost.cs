/*
 * Sets the player's movement forces to 350 while the player enters or stays in a trigger on an
 * object tagged Ramp.
 */
using UnityEngine;

public class player_speedboost : MonoBehaviour
{
    public Player_Movement player;

    public Collider ramp;

    //Used to give player forward force when touching ramps

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player" && gameObject.tag == "Ramp") {
            player.speed_Buff();
        }
        
    }
    

    /// <summary>
    /// This repeats every step because Player_Movement resets its forces to 100 or 50 in each
    /// FixedUpdate.
    /// </summary>
    private void OnTriggerStay(Collider other) {
        if (other.gameObject.tag == "Player" && gameObject.tag == "Ramp") {
            player.speed_Buff();
        }
    }

}
