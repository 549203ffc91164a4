using UnityEngine;

public class Powerups : MonoBehaviour
{
    public Rigidbody rb;

    //No item = 0
    //Jetpack = 1
    //Speedbooster = 2
    //Hamburger = 3

    public int itemID = 0;

    //controls duration of items which have such
    public float timer;
    public float timerSecondary;

    //Jetpack is only secondary
    public int jetpackFuel = 500;
    //Speedbooster is only secondary
    public int boosterFuel = 30;

    //control player height redefinition during given item
    public GameObject playerObj;

    public int jetpackPower = 0;

    //Needed to know which variable to override for faster final movement
    public Player_Movement player;

    /// <summary>
    /// The case is re-run every physics tick, so fuel counts are in ticks, not seconds.
    /// </summary>
    void FixedUpdate()
    {
        // Uses the jetpackPower from the previous tick, since the switch below sets it afterwards.
        rb.AddForce(0, jetpackPower * Time.deltaTime, 0, ForceMode.VelocityChange);
        switch (itemID) {
            case 0:
                Debug.Log("No item");
                // Fuel is refilled while no item is held, so each new pickup starts full.
                jetpackFuel = 500;
                boosterFuel = 30;
                break;
            case 1:
                Debug.Log("Jetpack");
                jetpackPower = 0;
                // Runs every tick and resets size, mass, jump and gravity, so a hamburger is
                // cancelled by this pickup.
                RemoveHamburgerInstantly();
                // 500 fuel means 500 ticks of holding Space.
                if (jetpackFuel > 0 && Input.GetKey(KeyCode.Space)) {
                    jetpackPower = 50;
                    jetpackFuel--;
                    // Clearing falling while flying keeps the player's jump from being locked out.
                    player.falling = false;
                }
                if(jetpackFuel <= 0) {
                    itemID = 0;
                    jetpackPower = 0;
                    player.falling = true;
                }
                break;
            //This is the only item that has secondary fuel, has faster movement and can be used with a stack of both other powerups
            case 2:
                Debug.Log("Speed Booster");
                RemoveHamburgerInstantly();
                // Either Shift key spends one unit; 30 units last 30 ticks.
                if ((boosterFuel > 0 && Input.GetKey(KeyCode.LeftShift)) || (boosterFuel > 0 && Input.GetKey(KeyCode.RightShift))) {
                    player.speed_Buff();
                    boosterFuel--;
                }
                if (boosterFuel <= 0) {
                    itemID = 0;
                }
                break;
            case 3:
                Debug.Log("Hamburger");
                //Changes player size, also increases weight giving stronger push force from jump, but the jumping height aswell as gravity is changed to make the player fall naturaly
                if (timer < 10) {
                    // Fixed step per tick: timer reaches 10 after about 599 ticks.
                    timer += 0.0167f;
                    rb.mass = 50000f;
                    player.artificialGravity = -50;
                    player.jumpForce = 200;
                    // About 78 ticks of growth at 0.05 each, so scale goes from 1 to about 4.9.
                    if (timerSecondary < 1.3f) {
                        playerObj.transform.localScale += new Vector3(0.05f,0.05f,0.05f);
                        timerSecondary += 0.0167f;
                    }
                } else {
                    // Shrinks by the same steps until timerSecondary returns to 0, undoing the
                    // growth.
                    if (timerSecondary > 0f) {
                        timerSecondary -= 0.0167f;
                        playerObj.transform.localScale += new Vector3(-0.05f, -0.05f, -0.05f);
                    } else if (timerSecondary > 1.3f) {
                        timerSecondary = 1.3f;
                    } else {
                        // Restores the same defaults as RemoveHamburgerInstantly, then clears the
                        // item.
                        rb.mass = 5f;
                        player.artificialGravity = 0;
                        timer = 0;
                        timerSecondary = 0;
                        player.jumpForce = 500;
                        itemID = 0;
                    }
                }
                break;
            case 4:
                Debug.Log("Test");
                break;
        }
    }

    //Secondary method for changing values to default whenever ItemID changes to another value
    public void RemoveHamburgerInstantly() {
        playerObj.transform.localScale = new Vector3(1f, 1f, 1f);
        rb.mass = 5f;
        timer = 0;
        timerSecondary = 0;
        player.jumpForce = 500;
        player.artificialGravity = 0;
    }

    /// <summary>
    /// Zero fuel and a huge timer make the current item end on the next tick: jetpack and booster
    /// clear, the hamburger starts shrinking.
    /// </summary>
    public void cleanAllInvUnits() {
        jetpackFuel = 0;
        boosterFuel = 0;
        timer = 999999999;
    }
}
