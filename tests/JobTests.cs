/*
 * The tests drive the example program the way typed commands would, through Program.Start and
 * Program.Execute, and then read the resulting state back through Host.Find, components and
 * animator bools. Each test begins with Level or Program.Start, which clears the held input and
 * reloads scene 0, so the objects and pending Invokes from earlier tests are gone. A "wait" of t
 * seconds runs ceil(t / 0.02) frames, so the timings below are counted in whole frames of 0.02 s.
 * Contact commands run their handlers immediately and skip inactive objects, so tests often insert
 * a wait first to let a frame apply an activation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job played through the example's scenes with its own command lines.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Starts the program, goes from the menu into the level and plays the lines there.
    /// </summary>
    private static void Level(params string[] lines)
    {
        // The menu is scene 0. Start loads it outside a frame, so it is built before the next line
        // runs.
        Program.Start();
        // StartGame already switches to the level here, as MainMenuStartsTheLevelOrQuits shows.
        // The single frame that follows runs Start and a first Update on the level's scripts
        // before the test's own lines.
        Play("click Menu StartGame", "wait 0.02");
        Play(lines);
    }

    private static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Execute(line);
        }
    }

    /// <summary>
    /// Find matches inactive objects too, so hidden objects such as BrotherLift or Cord can still
    /// be checked with activeSelf.
    /// </summary>
    private static GameObject Get(string name) => Host.Find(name);

    private static Vector2 Velocity(string name) => Get(name).GetComponent<Rigidbody2D>().velocity;

    /// <summary>
    /// A bool that was never set reads as false, so asserting False also passes for parameters no
    /// script has touched.
    /// </summary>
    private static bool Bool(string name, string parameter) => Get(name).GetComponent<Animator>().GetBool(parameter);

    private static string Scene() => SceneManager.GetActiveScene().name;

    [Fact]
    public void BrotherWalksBothWaysAndHoldsTheLiftWithButtonOne()
    {
        // 0.1 s is five frames. The expected -3 is speed 3 times the axis value -1, and a
        // localScale.x of -1 means the player faces left.
        Level("input BrotherMovementHorizontal -1", "wait 0.1");
        Assert.Equal(-3f, Velocity("Brother").x);
        Assert.Equal(-1f, Get("Brother").transform.localScale.x);
        Assert.True(Bool("Brother", "isMoving"));
        Play("input BrotherMovementHorizontal 1", "wait 0.1");
        Assert.Equal(3f, Velocity("Brother").x);
        Assert.Equal(1f, Get("Brother").transform.localScale.x);
        Play("input BrotherMovementHorizontal 0", "wait 0.1");
        Assert.Equal(0f, Velocity("Brother").x);
        Assert.False(Bool("Brother", "isMoving"));

        // While Button1 is held, the horizontal input is still 1, yet the velocity is 0. Holding
        // the lift overrides walking.
        Play("input BrotherMovementHorizontal 1", "input BrotherButton1 1", "wait 0.1");
        Assert.True(Get("BrotherLift").activeSelf);
        Assert.True(Bool("Brother", "holdingJump"));
        Assert.Equal(0f, Velocity("Brother").x);
        // After the release, the lift is hidden in the first frame and walking speed comes back
        // only in the second, hence the two separate waits.
        Play("input BrotherButton1 0", "wait 0.02");
        Assert.False(Get("BrotherLift").activeSelf);
        Play("wait 0.02");
        Assert.Equal(3f, Velocity("Brother").x);

        Play("input BrotherButton2 1", "wait 0.02");
        Assert.True(Bool("Brother", "isHoldingAction"));
    }

    [Fact]
    public void EitherPlayerClimbsAClimbingSurfaceAsATrigger()
    {
        foreach (string player in new[] { "Brother", "Sister" })
        {
            // The enter comes before any frame. On a vertical axis of -1 the climber's y velocity
            // is +3, and on +1 it is -3, so the sign is flipped relative to the axis.
            Level($"enter {player} Ladder", $"input {player}MovementVertical -1", "wait 0.02");
            Assert.True(Get(player).GetComponent<BoxCollider2D>().isTrigger);
            Assert.True(Bool(player, "climbing"));
            Assert.Equal(3f, Velocity(player).y);
            Play($"input {player}MovementVertical 1", "wait 0.02");
            Assert.Equal(-3f, Velocity(player).y);
            Play($"input {player}MovementVertical 0", "wait 0.02");
            Assert.Equal(0f, Velocity(player).y);
            // Leaving the ladder turns the player's collider back from trigger to solid and clears
            // the climbing bool.
            Play($"exit {player} Ladder", "wait 0.02");
            Assert.False(Get(player).GetComponent<BoxCollider2D>().isTrigger);
            Assert.False(Bool(player, "climbing"));
        }
    }

    [Fact]
    public void SisterWalksAndJumpsOnReleaseOncePerLanding()
    {
        Level("input SisterMovementHorizontal -1", "wait 0.02");
        Assert.Equal(-3f, Velocity("Sister").x);
        Assert.Equal(-1f, Get("Sister").transform.localScale.x);
        Play("input SisterMovementHorizontal 0", "input SisterButton1 1", "wait 0.02");
        Assert.True(Bool("Sister", "holdingJump"));
        Play("input SisterButton1 0", "wait 0.02");
        // The jump happens on the frame in which Button1 is released, giving a y velocity equal to
        // jumpPower 5 and clearing isGrounded.
        Assert.False(Bool("Sister", "isGrounded"));
        Assert.Equal(5f, Velocity("Sister").y);

        // Back down, as gravity would bring her: a release in the air does not jump.
        Get("Sister").GetComponent<Rigidbody2D>().velocity = new Vector3(0f, 0f, 0f);
        Play("input SisterButton1 1", "wait 0.02", "input SisterButton1 0", "wait 0.02");
        Assert.Equal(0f, Velocity("Sister").y);

        // hit sends OnCollisionEnter2D, which grounds her again, so the next release jumps.
        Play("hit Sister Ground");
        Assert.True(Bool("Sister", "isGrounded"));
        Play("input SisterButton1 1", "wait 0.02", "input SisterButton1 0", "wait 0.02");
        Assert.Equal(5f, Velocity("Sister").y);

        // The brother's lift is a Surface to land on.
        Get("Sister").GetComponent<Rigidbody2D>().velocity = new Vector3(0f, 0f, 0f);
        // The frame before the hit activates BrotherLift. Without it, the contact with the
        // still-inactive lift would run no handlers and she would not land.
        Play("input BrotherButton1 1", "wait 0.02", "hit Sister BrotherLift");
        Play("input SisterButton1 1", "wait 0.02", "input SisterButton1 0", "wait 0.02");
        Assert.Equal(5f, Velocity("Sister").y);
    }

    [Fact]
    public void MoversMoveAtOneOnTheirOwnAxis()
    {
        // The movers use speed 1 and read the same axis names as the players, each one only its
        // own player's axis.
        Level("input BrotherMovementHorizontal -1", "input SisterMovementHorizontal 1", "wait 0.02");
        Assert.Equal(-1f, Velocity("BrotherMover").x);
        Assert.Equal(1f, Velocity("SisterMover").x);
        Play("input BrotherMovementHorizontal 1", "input SisterMovementHorizontal -1", "wait 0.02");
        Assert.Equal(1f, Velocity("BrotherMover").x);
        Assert.Equal(-1f, Velocity("SisterMover").x);
        Play("input BrotherMovementHorizontal 0", "input SisterMovementHorizontal 0", "wait 0.02");
        Assert.Equal(0f, Velocity("BrotherMover").x);
        Assert.Equal(0f, Velocity("SisterMover").x);
    }

    [Fact]
    public void BrotherPushesTheBoxUntilItLeavesTheGround()
    {
        // With BrotherButton2 held, the sister entering does nothing. Only the brother's entry
        // makes the box move at pushingSpeed 2.
        Level("input BrotherButton2 1", "enter Sister Box", "wait 0.02");
        Assert.Equal(0f, Velocity("Box").x);
        Play("enter Brother Box", "wait 0.02");
        Assert.Equal(2f, Velocity("Box").x);
        // Exit sets the box's x velocity back to 0 in the handler itself, with no frame in
        // between.
        Play("exit Brother Box");
        Assert.Equal(0f, Velocity("Box").x);

        // While the box rests on the ground it is Kinematic. Leaving the ground makes it Dynamic,
        // freezes x and rotation, and after that pushing gives 0.
        Play("stay Box Ground");
        Assert.Equal(RigidbodyType2D.Kinematic, Get("Box").GetComponent<Rigidbody2D>().bodyType);
        Play("exit Box Ground");
        Assert.Equal(RigidbodyType2D.Dynamic, Get("Box").GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation,
            Get("Box").GetComponent<Rigidbody2D>().constraints);
        Play("enter Brother Box", "wait 0.02");
        Assert.Equal(0f, Velocity("Box").x);
    }

    [Fact]
    public void CameraMovesOnTheFirstEntryOfAPlayerOnly()
    {
        // Both orders are played, each in a freshly loaded level. The box's entry leaves the
        // camera alone, the first player moves it to positionToMoveTo, and after a manual reset
        // the second player moves it no more.
        foreach (string[] players in new[] { new[] { "Brother", "Sister" }, new[] { "Sister", "Brother" } })
        {
            Level("enter Box CameraTrigger");
            Assert.Equal("(0.00, 0.00, -10.00)", Get("Camera").transform.position.ToString());
            Play($"enter {players[0]} CameraTrigger");
            Assert.Equal("(10.00, 0.00, -10.00)", Get("Camera").transform.position.ToString());
            Get("Camera").transform.position = new Vector3(0f, 0f, -10f);
            Play($"enter {players[1]} CameraTrigger");
            Assert.Equal("(0.00, 0.00, -10.00)", Get("Camera").transform.position.ToString());
        }
    }

    [Fact]
    public void PlatformFlipsForTheSisterOnly()
    {
        // The brother's hit leaves the platform at the origin. The sister's hit moves it to the
        // (4, 1, 0) and 180° z rotation set in LevelScene.
        Level("hit Brother FlippingPlatform");
        Assert.Equal("(0.00, 0.00, 0.00)", Get("FlippingPlatform").transform.position.ToString());
        Play("hit Sister FlippingPlatform");
        Assert.Equal("(4.00, 1.00, 0.00)", Get("FlippingPlatform").transform.position.ToString());
        Assert.Equal("(0.00, 0.00, 180.00)", Get("FlippingPlatform").transform.eulerAngles.ToString());
    }

    [Fact]
    public void SistersTouchPopsTheToasterAndShowsTheCordToClimb()
    {
        // Only the sister's entry pops the toaster and reveals the cord. She can then climb the
        // cord like the ladder.
        Level("enter Brother ToasterCord");
        Assert.False(Get("Cord").activeSelf);
        Assert.True(Get("Toaster").activeSelf);
        Play("enter Sister ToasterCord");
        Assert.True(Get("Cord").activeSelf);
        Assert.False(Get("Toaster").activeSelf);
        Assert.True(Get("ToasterPopped").activeSelf);
        Play("enter Sister Cord", "wait 0.02");
        Assert.True(Bool("Sister", "climbing"));
    }

    [Fact]
    public void PaperTowelRollsForRollTimeThenShowsTheRamp()
    {
        // The brother starts no roll. After one second of the sister's roll the ranges imply about
        // 20° a second, so the 3 s rollTime ends near 60°, when the ramp appears and the turning
        // stops.
        Level("enter Brother PaperTowelRoller", "wait 0.1");
        Assert.Equal(0f, Get("PaperTowelRoller").transform.eulerAngles.z);
        Play("enter Sister PaperTowelRoller", "wait 1");
        Assert.InRange(Get("PaperTowelRoller").transform.eulerAngles.z, 19.5f, 20.5f);
        Assert.False(Get("PaperTowelRamp").activeSelf);
        Play("wait 2.1");
        Assert.True(Get("PaperTowelRamp").activeSelf);
        float stopped = Get("PaperTowelRoller").transform.eulerAngles.z;
        Assert.InRange(stopped, 59.5f, 61f);
        Play("wait 1");
        Assert.Equal(stopped, Get("PaperTowelRoller").transform.eulerAngles.z);
    }

    [Fact]
    public void VaseWobblesUntilTheSisterSteadiesItElseBreaksIntoGameOver()
    {
        // wobblingTime is 2 s. Holding SisterButton2 while she enters steadies the vase within one
        // frame.
        Level("enter Brother Vase", "input SisterButton2 1", "wait 1.5");
        Assert.True(Bool("Vase", "wobbling"));
        Play("enter Sister Vase", "wait 0.02", "input SisterButton2 0", "exit Sister Vase");
        Assert.False(Bool("Vase", "wobbling"));

        // Steadying gave back the whole time.
        Play("enter Brother Vase", "wait 1.5");
        Assert.False(Bool("Vase", "falling"));
        // Counting from the brother's new entry, 2.1 s is past wobblingTime, so the vase falls.
        // About a second later it is broken and the speech bubble shows.
        Play("wait 0.6");
        Assert.True(Bool("Vase", "falling"));
        Assert.False(Bool("Vase", "broken"));
        Assert.False(Get("SpeechBubble").activeSelf);
        Play("wait 1");
        Assert.True(Bool("Vase", "broken"));
        Assert.True(Get("SpeechBubble").activeSelf);
    }

    [Fact]
    public void GameOverAreaTakesOnlyAPlayer()
    {
        // The box entering the area triggers nothing. Only a player's entry ends the game.
        Level("enter Box GameOverArea");
        Assert.False(Get("SpeechBubble").activeSelf);
        Play("enter Sister GameOverArea");
        Assert.True(Get("SpeechBubble").activeSelf);
    }

    [Fact]
    public void GameOverStopsTheMusicAndShowsTheScreenASecondLater()
    {
        // The music stops within the contact itself. The screen appears somewhere between 0.9 and
        // 1.1 s later.
        Level("enter Brother GameOverArea");
        Assert.False(Get("LevelManager").GetComponent<AudioSource>().isPlaying);
        Assert.True(Get("SpeechBubble").activeSelf);
        Play("wait 0.9");
        Assert.False(Get("GameOverScreen").activeSelf);
        Play("wait 0.2");
        Assert.True(Get("GameOverScreen").activeSelf);
    }

    [Fact]
    public void GameOverStopsThePlayers()
    {
        // Input given after game over moves no one.
        Level("enter Brother GameOverArea", "wait 0.1", "input BrotherMovementHorizontal 1", "wait 0.1");
        Assert.Equal(0f, Velocity("Brother").x);
    }

    [Fact]
    public void GameOverScreenRestartsTheLevelFreshOnlyAfterItsTimer()
    {
        // The screen appears around 1 s, and its 2 s timer then runs until about 3 s. The
        // brother's press comes before the timer ends and is held past it. After his release, only
        // the sister's fresh press at about 3.1 s restarts the level.
        Level("enter Brother GameOverArea", "wait 1.1", "input BrotherButton1 1", "wait 1.8");
        GameObject manager = Get("LevelManager");
        Assert.True(Get("SpeechBubble").activeSelf);
        Play("input BrotherButton1 0", "wait 0.2", "input SisterButton1 1", "wait 0.02");
        // A different LevelManager object proves the scene was rebuilt rather than reset in place.
        Assert.NotSame(manager, Get("LevelManager"));
        Assert.Equal("Level", Scene());
        Assert.False(Get("SpeechBubble").activeSelf);
        Play("input SisterButton1 0", "input BrotherMovementHorizontal 1", "wait 0.02");
        // The new level's state is fresh: gameOver is false and walking works again at speed 3.
        Assert.False(LevelManager.instance.gameOver);
        Assert.Equal(3f, Velocity("Brother").x);
    }

    [Fact]
    public void LevelExitNeedsBothPlayersInside()
    {
        // The brother alone, then the sister alone after his exit, leave the level in place. Only
        // both inside load Winner.
        Level("enter Brother LevelExit", "wait 0.02");
        Assert.Equal("Level", Scene());
        Play("exit Brother LevelExit", "enter Sister LevelExit", "wait 0.02");
        Assert.Equal("Level", Scene());
        Play("enter Brother LevelExit", "wait 0.02");
        Assert.Equal("Winner", Scene());
    }

    [Fact]
    public void WinnerScreenGoesBackToTheMenuOnEitherButtonOne()
    {
        foreach (string player in new[] { "Brother", "Sister" })
        {
            // The 0.1 s wait includes frames after the load, so the winner screen's script has
            // started before the button is pressed.
            Level("enter Brother LevelExit", "enter Sister LevelExit", "wait 0.1");
            Assert.Equal("Winner", Scene());
            Play($"input {player}Button1 1", "wait 0.02");
            Assert.Equal("MainMenu", Scene());
        }
    }

    [Fact]
    public void MainMenuStartsTheLevelOrQuits()
    {
        Program.Start();
        Play("click Menu StartGame");
        Assert.Equal("Level", Scene());

        // The handler is removed again because Application.quitting is static and would otherwise
        // outlive this test.
        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Program.Start();
        Play("click Menu QuitGame");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}
