/*
 * Checks the game's scripts through the same host that Play drives. The constructor routes
 * standard error into a log and calls Begin, so each test starts from a freshly built menu.
 * Helpers step frames while holding keys, send one named method in a single frame, or step until a
 * condition holds, capped at 1000 frames. Tests run one at a time because the host, its held keys
 * and standard error are shared static state. Components are looked up again on each read, since a
 * restart replaces the level's objects.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job played as the start plays it
public class GameTests
{
    /// <summary>
    /// Collects everything Debug.Log writes; GameOvers counts the "Game Over" entries in it.
    /// </summary>
    readonly StringWriter log = new();

    public GameTests() {
        Console.SetError(log);
        Game.Begin();
    }

    static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// Looked up on every use, so after a restart these give the new level's components, because
    /// destroyed objects leave Host.objects.
    /// </summary>
    static Player_Movement Player => Find<Player_Movement>();
    static Powerups Items => Find<Powerups>();
    static Vector3 Velocity => Player.rb.velocity;
    static Vector3 Position => Player.transform.position;

    /// <summary>
    /// Each frame holds the same keys and sends no named method.
    /// </summary>
    static void Frames(int count, params KeyCode[] keys) {
        for (int i = 0; i < count; i++) {
            Host.Step([], keys);
        }
    }

    /// <summary>
    /// The method is sent in a single frame, after FixedUpdate and physics and before Update, with
    /// the given keys held.
    /// </summary>
    static void Click(string method, params KeyCode[] keys) => Host.Step([method], keys);

    static void Until(Func<bool> done, params KeyCode[] keys) {
        // The condition is checked before each step, so no frame runs if it already holds; the cap
        // is 1000 frames, or 20 s of game time, and the assert turns a timeout into a failure
        // instead of a hang.
        for (int i = 0; i < 1000 && !done(); i++) {
            Host.Step([], keys);
        }
        Assert.True(done());
    }

    static void Play() {
        // The click loads Level at the end of its frame, and the extra frame runs the new
        // behaviours' Start before the test acts.
        Click("GamingTime");
        Frames(1);
    }

    // Walks up to the pick-up that gives the item and stops on it
    static void Take(int item) {
        Frames(10, KeyCode.W);
        Until(() => Items.itemID == item);
        Until(() => Velocity.z <= 0, KeyCode.S);
    }

    static void At(Vector3 v, float x, float y, float z) {
        Assert.Equal(x, v.x, 2);
        Assert.Equal(y, v.y, 2);
        Assert.Equal(z, v.z, 2);
    }

    /// <summary>
    /// Split gives one more part than there are matches, so a log containing two "Game Over"
    /// entries splits into 3 parts and counts 2.
    /// </summary>
    int GameOvers => log.ToString().Split("Game Over").Length - 1;

    [Fact]
    public void StartButtonLoadsTheLevel() {
        Click("GamingTime");
        // No extra frame is needed, because the deferred load runs at the end of the click's own
        // step.
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Assert.NotNull(Player);
    }

    [Fact]
    public void FrameRateButtonCarriesIntoTheLevel() {
        // One frame lets the menu's behaviours run Start before the rate is read.
        Frames(1);
        Assert.Equal(60, Application.targetFrameRate);
        Click("TestFrameRateSet");
        Assert.Equal(300, Application.targetFrameRate);
        Play();
        Assert.Equal(300, Find<GameManager>().maxFPS);
    }

    [Fact]
    public void QuitButtonEndsTheRun() {
        var output = new StringWriter();
        // The first line quits, so the loop stops without reading "GamingTime" and the printed
        // output never names Level.
        Game.Play(new StringReader("GameEnd\nGamingTime\n"), output);
        Assert.True(Host.quit);
        Assert.DoesNotContain("Level", output.ToString());
    }

    [Fact]
    public void SettingsOutliveTheScenesAndEscapeGoesBackToTheMenu() {
        // Captured before any frame, so the checks below prove that reloading the menu keeps this
        // same instance and leaves exactly one GlobalControl object.
        var settings = GlobalControl.Instance;
        Frames(1);
        Click("TestFrameRateSet");
        Play();
        Frames(1, KeyCode.Escape);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Frames(1);
        Assert.Same(settings, GlobalControl.Instance);
        Assert.Single(Host.objects, o => o.name == "GlobalControl");
        Assert.Equal(300, Find<GameManager>().maxFPS);
    }

    [Fact]
    public void KeysPushThePlayerAndSpaceJumpsOnlyOffTheGround() {
        Play();
        Frames(5, KeyCode.W, KeyCode.D);
        At(Velocity, 10, 0, 10);
        Frames(5, KeyCode.S, KeyCode.A);
        At(Velocity, 0, 0, 0);
        Frames(1, KeyCode.Space);
        Assert.Equal(9.8, Velocity.y, 2);
        Until(() => Player.falling);
        Frames(1);
        var fall = Velocity.y;
        Frames(1, KeyCode.W, KeyCode.Space);
        // 0.1962 is one frame of the host's gravity (9.81 × 0.02), so Space is expected to add
        // nothing while falling, while W gives a z speed of 1.
        At(Velocity, 0, fall - 0.1962f, 1);
        Until(() => !Player.falling);
    }

    [Fact]
    public void HoldingROrFallingOffRestartsTheLevelOneSecondLater() {
        Play();
        var body = Player;
        // 50 frames of 0.02 s make one second: the player is expected to be the same after the
        // 50th step counted from the first R frame and replaced on the 51st, with a single Game
        // Over for all three R frames.
        Frames(3, KeyCode.R);
        Frames(47);
        Assert.Same(body, Player);
        Frames(1);
        Assert.NotSame(body, Player);
        Assert.Equal(1, GameOvers);
        // Holding A carries the player past the side of Ground, and 51 frames after it drops below
        // -1 the level is expected to have restarted with the player at its start.
        Until(() => Position.y < -1, KeyCode.A);
        Frames(51);
        Assert.Equal(2, GameOvers);
        At(Position, 0, 0.5f, 0);
    }

    [Fact]
    public void CameraFollowsThePlayerAndZoomsOutOnC() {
        Play();
        Frames(5, KeyCode.W, KeyCode.D);
        var camera = Find<Camera_Follow>().transform;
        var p = Position;
        Frames(1);
        At(camera.position, p.x, 20, p.z - 10);
        // The camera sits 20 up and 10 behind while the player's centre is 0.5 up, so looking at
        // it gives a pitch of atan2(19.5, 10).
        Assert.Equal(Math.Atan2(19.5, 10) * 180 / Math.PI, camera.eulerAngles.x, 2);
        p = Position;
        Frames(1, KeyCode.C);
        // With C held, the offset is expected to double to 40 up and 20 back.
        At(camera.position, p.x, 40, p.z - 20);
    }

    [Fact]
    public void PickUpsGiveTheirItemToThePlayerOnly() {
        Play();
        var taken = "";
        // Records each new item ID in order; "0312" means none, then 3 at the hamburger (z 30), 1
        // at the jetpack (z 38) and 2 at the speed booster (z 46).
        Until(() => {
            if (!taken.EndsWith(Items.itemID.ToString())) {
                taken += Items.itemID;
            }
            return Items.itemID == 2;
        }, KeyCode.W);
        Assert.Equal("0312", taken);
    }

    [Fact]
    public void JetpackLiftsWhileItsFuelLastsThenThePlayerFalls() {
        Play();
        Take(1);
        Frames(3, KeyCode.Space);
        // Three held frames take the fuel from 500 to 497, one unit per frame.
        Assert.Equal(497, Items.jetpackFuel);
        Assert.Equal(1.61, Velocity.y, 2);
        Assert.False(Player.falling);
        Until(() => Items.itemID == 0, KeyCode.Space);
        Assert.True(Player.falling);
        Frames(1, KeyCode.Space);
        Assert.Equal(500, Items.jetpackFuel);
        Assert.Equal(30, Items.boosterFuel);
    }

    [Fact]
    public void BoosterSpeedsUpWhileItsFuelLasts() {
        Play();
        Take(2);
        var speed = Velocity.z;
        Frames(2, KeyCode.W, KeyCode.RightShift);
        Assert.Equal(speed + 2 + 7, Velocity.z, 2);
        Click("speed_Debuff", KeyCode.LeftShift);
        Assert.Equal(100, Player.forwardForce);
        Assert.Equal(27, Items.boosterFuel);
        Until(() => Items.itemID == 0, KeyCode.LeftShift);
        Assert.Equal(0, Items.boosterFuel);
    }

    [Fact]
    public void HamburgerMakesThePlayerBigAndHeavyForTenSeconds() {
        Play();
        Take(3);
        // 100 + 450 frames is 11 s at 0.02 s a frame; the item is expected to still be held then
        // and gone within the next 1000 frames.
        Frames(100);
        Assert.Equal(50000, Player.rb.mass);
        Assert.Equal(-50, Player.artificialGravity);
        Assert.Equal(200, Player.jumpForce);
        At(Player.transform.localScale, 4.9f, 4.9f, 4.9f);
        Frames(450);
        Assert.Equal(3, Items.itemID);
        Until(() => Items.itemID == 0);
        At(Player.transform.localScale, 1, 1, 1);
        Assert.Equal(5, Player.rb.mass);
        Assert.Equal(0, Player.artificialGravity);
        Assert.Equal(500, Player.jumpForce);
    }

    [Fact]
    public void TakingTheJetpackUndoesTheHamburgerAtOnce() {
        Play();
        Until(() => Items.itemID == 3, KeyCode.W);
        Until(() => Items.itemID == 1);
        Frames(1);
        At(Player.transform.localScale, 1, 1, 1);
        Assert.Equal(5, Player.rb.mass);
    }

    [Fact]
    public void EmptyingTheInventoryEndsTheItemInHand() {
        Play();
        Take(3);
        Click("cleanAllInvUnits");
        Assert.Equal(0, Items.jetpackFuel);
        Assert.Equal(0, Items.boosterFuel);
        Frames(100);
        Assert.Equal(0, Items.itemID);
    }

    [Theory]
    [InlineData("Jumppad", 50)]
    [InlineData("Untagged", 0)]
    public void JumpPadLaunchesThePlayerOnlyWhenTaggedJumppad(string tag, float launch) {
        Play();
        Assert.Equal(0, Velocity.y);
        Find<jumpPad>().gameObject.tag = tag;
        // Stops at the first upward speed or once the player is past z 66, beyond the pad's far
        // edge at 65, so the untagged case still ends.
        Until(() => Velocity.y > 0 || Position.z > 66, KeyCode.W);
        Assert.Equal(launch, Velocity.y, 2);
    }

    [Fact]
    public void RampSpeedsUpThePlayerOnIt() {
        Play();
        Until(() => Player.forwardForce == 350, KeyCode.W);
        // The player's 1-wide box overlaps the 5-long ramp centred at 54 while |z - 54| < 3, that
        // is for z between 51 and 57.
        Assert.InRange(Position.z, 51, 57);
        Frames(1, KeyCode.W);
        Assert.Equal(350, Player.forwardForce);
    }

    [Fact]
    public void MovingBarAndSawTurnAtTheirEnds() {
        Play();
        var bar = Find<movingBar_Movement>().transform;
        var saw = Find<saw_spin_move>().transform;
        Assert.Equal(40, saw.eulerAngles.x, 1);
        Until(() => bar.position.z >= 60);
        Frames(1);
        Assert.Equal(60 - 0.4f, bar.position.z, 1);
        Until(() => bar.position.z <= 40);
        Frames(1);
        Assert.Equal(40 + 0.4f, bar.position.z, 1);
        Vector3 turned = saw.eulerAngles, at = saw.position;
        // Keeps the saw's last pose from before it reached -30, so one frame later it is expected
        // to be back at that position and turn.
        Until(() => {
            if (saw.position.z >= -30) {
                return true;
            }
            (turned, at) = (saw.eulerAngles, saw.position);
            return false;
        });
        Frames(1);
        Assert.Equal(at.z, saw.position.z, 2);
        At(saw.eulerAngles, turned.x, turned.y, turned.z);
    }

    [Fact]
    public void ObstacleSpeedIsCutTo35AtStart() {
        Click("GamingTime");
        // Set after the load frame but before the frame that runs Start, so the 35 asserted below
        // comes from Start overwriting these values.
        Find<movingBar_Movement>().movementSpeed = 50;
        Find<saw_spin_move>().movementSpeed = 50;
        Frames(1);
        Assert.Equal(35, Find<movingBar_Movement>().movementSpeed);
        Assert.Equal(35, Find<saw_spin_move>().movementSpeed);
    }

    [Fact]
    public void SpinnersTurnAndPickUpsBob() {
        Play();
        Frames(9);
        Assert.Equal(9, Find<spinningBar_Movement>().transform.eulerAngles.y, 2);
        Assert.Equal(6, Find<spinny_boi>().transform.eulerAngles.y, 2);
        var pickUp = Find<PowerupMovement>().transform;
        Assert.Equal(6, pickUp.eulerAngles.y, 2);
        Until(() => pickUp.position.y >= 6);
        var top = pickUp.position.y;
        Frames(1);
        // After each turn at an end, one frame moves the pick-up 0.024 back the other way.
        Assert.Equal(top - 0.024f, pickUp.position.y, 3);
        Until(() => pickUp.position.y <= 3);
        var bottom = pickUp.position.y;
        Frames(1);
        Assert.Equal(bottom + 0.024f, pickUp.position.y, 3);
    }
}
