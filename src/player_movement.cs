using UnityEngine;

public class Player_Movement : MonoBehaviour
{
    //Definition of required physics component
    public Rigidbody rb;

    /// <summary>
    /// FixedUpdate overwrites these every tick with 100 or 50 depending on falling.
    /// </summary>
    public int forwardForce = 100;
    public int sidewaysForce = 100;
    public int jumpForce = 500;

    //Defines artificial gravity outside the default system, giving better control on what powerups user has equipped
    public int artificialGravity = 0;
    public int jumpMultiplier = 5;

    //Defines state of player being on a platform or already falling off
    public bool falling;

    //Used to override certain movement components such as movement and jump forces for more fun playstyle
    public Powerups Powerups;

    //Method used by trigger on speedboost component
    //Done to preffer efficient movement of player on toboggan and not let speed comand not be hindered by speedboost ceiling
    public void speed_Buff() {
        forwardForce = 350;
        sidewaysForce = 350;
    }

    //Reworked to save a method of jumpForce incration from Powerups.cs
    public void speed_Debuff() {
        forwardForce = 100;
        sidewaysForce = 100;
    }

    //jumppad trigger method to launch player up in the air by given amount
    public void jump_pad() {
        // Uses the current jumpForce, so a hamburger's 200 gives 200 * 5 = 1000 scaled by the
        // step.
        rb.AddForce(0, jumpForce * jumpMultiplier * Time.deltaTime, 0, ForceMode.VelocityChange);
    }

    void FixedUpdate()
    {
        rb.AddForce(0,artificialGravity * Time.deltaTime,0,ForceMode.VelocityChange);
        //Movement based of WASD keys
        if(Input.GetKey("w")) {
            rb.AddForce(0, 0, forwardForce * Time.deltaTime, ForceMode.VelocityChange);
        }
        if (Input.GetKey("d")) {
            rb.AddForce(sidewaysForce * Time.deltaTime,0,0, ForceMode.VelocityChange);
        }
        if (Input.GetKey("a")) {
            rb.AddForce(-sidewaysForce * Time.deltaTime, 0, 0,ForceMode.VelocityChange);
        }
        if (Input.GetKey("s")) {
            rb.AddForce(0, 0, -forwardForce * Time.deltaTime, ForceMode.VelocityChange);
        }

        //Check if player falls off platform, if yes, game overs to restart length
        if (rb.position.y < -1f) {
            FindObjectOfType<GameManager>().GameOver();
        }

        //In case of frustration control to restart run by player
        if (Input.GetKey("r")) {
            FindObjectOfType<GameManager>().GameOver();
        }

        //Downwards force which changes upwards movement force to give inintuitive effect of falling
        //Release control for movement to negate supposed to be fiction gravity by artificial physics component
        if (falling) {
            forwardForce = 50;
            sidewaysForce = 50;
        } else {
            forwardForce = 100;
            sidewaysForce = 100;
            //Space jump is also control condition instead of rigid definition to prevent jetpack usage to lock it again leading to double jump
            if (Input.GetKey(KeyCode.Space) && Powerups.itemID != 1) {
                rb.AddForce(0, jumpForce * Time.deltaTime, 0, ForceMode.VelocityChange);
            }
        }
    }

    /// <summary>
    /// Leaving any trigger marks the player as airborne.
    /// </summary>
    public void OnTriggerExit() {
        falling = true;
    }

    //Check if not in air is trigger based on OnTriggerStay, but it is superior method
    public void OnTriggerEnter() {
        falling = false;
    }

    public void OnTriggerStay(Collider other) {
        // Ramps don't clear falling while staying, though entering any trigger still does.
        if (other.gameObject.tag != "Ramp") {
            falling = false;
        }
    }
}
