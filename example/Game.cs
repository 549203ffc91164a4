/*
 * Runs the game's own scripts on the stub engine from text input. Begin puts two scene builders in
 * the host's list, clears the host and builds the menu. Play turns each input line into held keys,
 * method names and a repeat count, steps the host that many frames, then prints the active scene,
 * every object's pose and the player's physics and item state. Level creates the player's body,
 * movement and item components and links them to each other and to the camera, pick-ups, ramp and
 * jump pad by setting fields. Each component's Awake runs inside AddComponent, before those fields
 * are set, while Start waits for the first step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: builds the menu and the level out of the game's scripts and plays them one frame per line of input
public static class Game
{
    public static void Main() => Play(Console.In, Console.Out);

    public static void Begin() {
        // Menu is index 0 and Level is index 1, and loading a scene by name or by number looks it
        // up in this order.
        Host.scenes = new() { ("Menu", Menu), ("Level", Level) };
        // Clears the objects and state left by an earlier run before the menu is built, since each
        // test calls Begin again.
        Host.Reset();
        Host.Load(0);
    }

    // A line holds the keys of one frame, and the methods that frame sends to every object; a leading number repeats it
    public static void Play(TextReader input, TextWriter output) {
        Begin();
        string line;
        // Quit is checked before the next read, so no further line is read once a frame has called
        // Application.Quit.
        while (!Host.quit && (line = input.ReadLine()) != null) {
            int repeat = 1;
            var keys = new List<KeyCode>();
            var clicks = new List<string>();
            foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
                // Numbers are tried first because Enum.TryParse would also accept "3" as the enum
                // value of R; the last number on a line wins, so "3 w space" steps three frames
                // holding W and Space.
                if (int.TryParse(word, out int count)) {
                    repeat = count;
                } else if (Enum.TryParse(word, true, out KeyCode key)) {
                    keys.Add(key);
                } else {
                    // Any other word is a method name, and it is sent to every object in each
                    // repeated frame, not just once.
                    clicks.Add(word);
                }
            }
            // A count of zero or less steps no frame, but the state below is still printed.
            for (int i = 0; i < repeat && !Host.quit; i++) {
                Host.Step(clicks, keys);
            }
            Show(output);
        }
    }

    static void Show(TextWriter output) {
        output.WriteLine($"{SceneManager.GetActiveScene().name} at {Application.targetFrameRate} fps");
        foreach (var o in Host.objects) {
            output.WriteLine($"  {o.name} at {o.transform.position} turned {o.transform.eulerAngles}");
        }
        // The menu has no player, so only the scene and object lines print there.
        var player = UnityEngine.Object.FindObjectOfType<Player_Movement>();
        if (player != null) {
            var items = player.Powerups;
            output.WriteLine($"  player velocity {player.rb.velocity} scale {player.transform.localScale} mass {player.rb.mass} falling {player.falling}"
                + $" forwardForce {player.forwardForce} jumpForce {player.jumpForce} artificialGravity {player.artificialGravity}"
                + $" itemID {items.itemID} jetpackFuel {items.jetpackFuel} boosterFuel {items.boosterFuel}");
        }
    }

    public static void Menu() {
        new GameObject("GlobalControl").AddComponent<GlobalControl>().maxFPS = 60;
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("Menu").AddComponent<mainMenu>();
    }

    // The track runs along +z from the player's start: the pick-ups, the ramp and the jump pad stand on it in a row
    public static void Level() {
        new GameObject("GameManager").AddComponent<GameManager>();
        // The player's box is 1 high at y 0.5, so its bottom is at 0, the top of the solid Ground
        // (-0.5 + 1/2), and it starts at rest.
        var body = Box("Player", "Player", false, 0, 0.5f, 0, 1, 1, 1).gameObject;
        var rb = body.AddComponent<Rigidbody>();
        rb.mass = 5;
        var player = body.AddComponent<Player_Movement>();
        var items = body.AddComponent<Powerups>();
        player.rb = rb;
        player.Powerups = items;
        items.rb = rb;
        items.player = player;
        items.playerObj = body;
        Place("Camera", 0, 20, -10, 1, 1, 1).AddComponent<Camera_Follow>().player = body.transform;
        // Ground spans x -5 to 5 and z -5 to 115; once the player is past its side it no longer
        // lands on it.
        Box("Ground", "Untagged", false, 0, -0.5f, 55, 10, 1, 120);
        Box("Ground top", "Untagged", true, 0, 0.25f, 55, 10, 0.5f, 120);
        PickUp("Hamburger", 30).AddComponent<PickupHamburger>().powerup = items;
        PickUp("Jetpack", 38).AddComponent<PickupJetpack>().powerup = items;
        PickUp("Speed booster", 46).AddComponent<PickupSpeedBooster>().powerup = items;
        // The ramp covers z 51.5 to 56.5, and the jump pad below covers z 63 to 65.
        var ramp = Box("Ramp", "Ramp", true, 0, 0.25f, 54, 10, 1, 5);
        var speedboost = ramp.gameObject.AddComponent<player_speedboost>();
        speedboost.player = player;
        speedboost.ramp = ramp;
        var pad = Box("Jump pad", "Jumppad", true, 0, 0.25f, 64, 10, 1, 2);
        var launcher = pad.gameObject.AddComponent<jumpPad>();
        launcher.player = player;
        launcher.pad = pad;
        Place("Moving bar", 0, 1, 50, 10, 1, 1).AddComponent<movingBar_Movement>();
        Place("Spinning bar", 0, 1, 75, 10, 1, 1).AddComponent<spinningBar_Movement>();
        Place("Spinny boi", 0, 1, 85, 3, 1, 1).AddComponent<spinny_boi>();
        Place("Saw", 0, 1, -50, 1, 3, 3).AddComponent<saw_spin_move>();
    }

    static GameObject Place(string name, float x, float y, float z, float width, float height, float length) {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        o.transform.localScale = new Vector3(width, height, length);
        return o;
    }

    /// <summary>
    /// The stub collider takes its size from localScale, so the box matches the scale given to
    /// Place.
    /// </summary>
    static Collider Box(string name, string tag, bool trigger, float x, float y, float z, float width, float height, float length) {
        var o = Place(name, x, y, z, width, height, length);
        o.tag = tag;
        var box = o.AddComponent<Collider>();
        box.isTrigger = trigger;
        return box;
    }

    // A pick-up bobs between y 3 and 6; its box reaches down to the track
    static GameObject PickUp(string name, float z) {
        // Height 12 centred at y 3 spans -3 to 9, and width 2 means the player's box overlaps only
        // while its x is within 1.5 of 0.
        var o = Box(name, "Untagged", true, 0, 3, z, 2, 12, 2).gameObject;
        o.AddComponent<PowerupMovement>();
        return o;
    }
}
