/*
 * Drives the example's scenes with the same command strings that Program reads, then checks scene
 * names, labels, positions and the stored level times. Each test starts in the constructor, which
 * clears out the objects the last test left, resets static game state and loads the menu again.
 * Play asserts that each command was understood, Load switches scenes by build index within one
 * frame, and Track runs frames itself to sample a transform after each one. Time passes only in
 * 0.02-second frames, so a command of SECONDS runs about SECONDS / 0.02 frames.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the example's scenes as a player does. The engine's state is static, so the tests run one
/// at a time, and each starts from the menu.
/// </summary>
public class GameTests
{
    // Dodges the fixed obstacle on the left, passes the moving one and reaches the end trigger
    static readonly string[] finishLevel = { "hold w,a 0.1", "hold w 0.6", "hold w,d 0.1", "hold w 1.3", "wait 3.7" };

    public GameTests()
    {
        foreach (var gameObject in Engine.objects.ToList())
        {
            gameObject.SetActive(false); // So that a test that failed mid-frame leaves nothing running
            UnityEngine.Object.Destroy(gameObject);
        }
        Engine.keys.Clear();
        // This frame runs no Start, FixedUpdate or Update of the deactivated objects, and its end
        // removes all of them, kept ones included, so the menu built next starts from an empty
        // object list.
        Engine.Frame();
        GlobalControl.instance = null;
        // Every non-public static field of EndTrigger is set to 0, because statics outlive the
        // destroyed objects and would otherwise carry into the next test.
        foreach (var field in typeof(EndTrigger).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            field.SetValue(null, 0);
        GameScenes.Start();
    }

    static void Play(params string[] commands)
    {
        // Fails on the first command that GameScenes.Play rejects, with that command as the
        // message.
        foreach (var command in commands)
            Assert.True(GameScenes.Play(command), command);
    }

    static void Load(int buildIndex)
    {
        // The load only happens at the end of the frame below, so the new scene's objects exist
        // when Load returns but get Start only on the next frame.
        SceneManager.LoadScene(buildIndex);
        Engine.Frame();
    }

    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    static Text Label(string name) => GameObject.Find(name).GetComponent<Text>();

    static string Scene() => SceneManager.GetActiveScene().name;

    static Vector3 Ball() => Find<PlayerMovement>().transform.position;

    static List<Vector3> Track(Transform transform, float seconds)
    {
        var positions = new List<Vector3>();
        // Runs about seconds / 0.02 frames, so 4 seconds gives about 200 samples, each taken after
        // its frame.
        for (int i = 0; i < seconds / Engine.step; i++)
        {
            Engine.Frame();
            positions.Add(transform.position);
        }
        return positions;
    }

    [Fact]
    public void PickingADifficultySetsThatFlagAloneAndKeepsOneGlobalControl()
    {
        var globalControl = GlobalControl.instance;
        // Each pick follows a different one, so a flag left set by the previous pick would show up
        // as a second true.
        foreach (var (button, flags) in new[] { ("hard", new[] { false, false, true }), ("medium", new[] { false, true, false }), ("easy", new[] { true, false, false }), ("hard", new[] { false, false, true }) })
        {
            Load(0); // The menu's copy of GlobalControl destroys itself
            // The scene load runs before the frame's destroys, so a copy that queues Destroy on
            // itself while being built is already gone when Load returns.
            Assert.Single(Engine.objects, g => g.GetComponent<GlobalControl>() != null);
            Play(button);
            Assert.Equal("Level 1", Scene());
            Assert.Same(globalControl, GlobalControl.instance);
            Assert.Equal(flags, new[] { globalControl.easy, globalControl.medium, globalControl.hard });
        }
    }

    [Fact]
    public void HeldKeysDriveTheBallAndItsYawStaysZero()
    {
        Play("easy");
        var ball = Find<PlayerMovement>();
        // A 45-degree yaw is forced first, so the check below shows that moving brings it back to
        // zero.
        ball.transform.rotation = Quaternion.Euler(new Vector3(0, 45, 0));
        Play("hold up 0.2");
        Assert.True(ball.rb.velocity.z > 0 && Ball().z > 0);
        Assert.Equal(0, ball.transform.rotation.eulerAngles.y);
        Play("hold s 0.4");
        Assert.True(ball.rb.velocity.z < 0);
        Play("hold a 0.1");
        Assert.True(ball.rb.velocity.x < 0);
        Play("hold right 0.2");
        Assert.True(ball.rb.velocity.x > 0);
    }

    [Fact]
    public void TheCameraFollowsTheBallInThirdAndFirstPerson()
    {
        Play("easy", "hold w,a 0.3");
        var camera = Find<CameraFollowPlayer>();
        Assert.Equal(Ball() + camera.offset, camera.transform.position);
        // Build index 2 is Level 2, built with firstPerson set, so the camera must sit on the ball
        // with no offset.
        Load(2);
        Play("hold w,d 0.3");
        Assert.Equal(Ball(), Find<CameraFollowPlayer>().transform.position);
    }

    [Fact]
    public void AMovingObstacleWaitsThenGoesBackAndForthWithinItsLimitsFasterOnHard()
    {
        Play("easy");
        var easy = Track(Find<MovingObject>().transform, 4);
        Assert.All(easy.Take(45), p => Assert.Equal(1, p.y)); // Its startDelay is 1 s
        Assert.Equal(4, easy.Max(p => p.y)); // Up to heightMaxLimit above its start
        Assert.Equal(1, easy.Skip(60).Min(p => p.y)); // And back down to its start
        Assert.All(easy, p => Assert.Equal((0f, 60f), (p.x, p.z)));

        Load(2);
        var leftRight = Track(Find<MovingObject>().transform, 9);
        Assert.Equal((-6f, 6f), (leftRight.Min(p => p.x), leftRight.Max(p => p.x))); // A 3 wide box on the 15 wide ground
        Assert.All(leftRight, p => Assert.Equal(1, p.y));

        Load(0);
        Play("hard");
        var hard = Track(Find<MovingObject>().transform, 1.2f);
        // Index 55 is about 1.1 s in, just past the 1 s delay, where the hard obstacle must
        // already stand more than 1 unit above the easy one at the same frame.
        Assert.True(hard[55].y > easy[55].y + 1);
    }

    [Fact]
    public void HittingAnObstacleOrLeavingTheTrackFailsAndRestartsTheLevel()
    {
        Play("easy", "wait 0.5");
        Assert.False(Find<GameManager>().gameHasEnded); // The ball has lain on the untagged ground since its first step
        Play("hold w 2.5"); // Straight into the fixed obstacle
        Assert.False(Find<PlayerMovement>().enabled);
        Assert.True(Label("Level Failed").enabled);

        // A fail before the finish stores nothing
        Find<PlayerMovement>().transform.position = new Vector3(0, 1, 100);
        // One frame puts the ball inside the finish trigger after the fail; the times stay zero
        // and the panel stays inactive, so GameObject.Find, which skips inactive objects, returns
        // null.
        Engine.Frame();
        Assert.Equal(new double[2], GlobalControl.instance.levels);
        Assert.Null(GameObject.Find("Level Complete"));

        // restartDelay is 1 s, so this reloads Level 1 and the ball starts again at z 0.
        Play("wait 1");
        Assert.Equal(0, Ball().z);
        Assert.False(Label("Level Failed").enabled);

        Play("hold a 0.7"); // Off the left side
        // Below x -8 the ball is past the ground's 7.5 half-width plus its own 0.5, so the two
        // boxes no longer overlap.
        Assert.True(Ball().x < -8 && Label("Level Failed").enabled);
        Play("wait 1");
        Assert.Equal((0f, 0f), (Ball().x, Ball().z));
    }

    [Fact]
    public void TheTimerCountsFromTheFirstKeyPressAndStopsAtAFail()
    {
        Play("easy", "wait 1");
        Assert.Equal("00:00:00", Label("Time").text);
        Play("hold w 1.5");
        var time = TimeSpan.ParseExact(Label("Time").text, @"mm\:ss\:ff", null);
        // The range allows for the timer starting a frame after the ball sees the key, so 1.5 s of
        // held keys reads as 1.46 to 1.5.
        Assert.InRange(time.TotalSeconds, 1.46, 1.5);
        Play("hold w 1");
        var atFail = Label("Time").text;
        Play("wait 0.5");
        Assert.Equal(atFail, Label("Time").text);
    }

    [Fact]
    public void ReachingTheEndShowsThePanelStoresTheTimeAndThePanelLoadsTheNextLevel()
    {
        Play("easy");
        // finishLevel lasts 0.1 + 0.6 + 0.1 + 1.3 + 3.7 = 5.8 s of frames, hence a stored time
        // above 5.
        Play(finishLevel);
        Assert.Equal("Level 1", Label("Level").text);
        Assert.Equal("Finished in " + Label("Time").text, Label("End Time").text);
        Assert.Equal(new[] { Find<Timer>().LevelCompleteTime(), 0 }, GlobalControl.instance.levels);
        Assert.True(GlobalControl.instance.levels[0] > 5);

        Play("hold a 0.6"); // Leaving the track after the finish does not fail the level
        Assert.True(Ball().x < -8);
        Assert.False(Label("Level Failed").enabled);
        Assert.Equal("Level 1", Scene());
        // The panel invokes LoadNextLvl 1 s after it starts, and 0.6 s held plus this 0.5 s passes
        // that.
        Play("wait 0.5");
        Assert.Equal("Level 2", Scene());

        // Braking into the end, backing out of it and rolling in again counts the level once
        Play(finishLevel[..4]);
        Play("wait 2.6", "hold s 2.32", "hold w 0.5");
        Assert.Equal("Level 2", Label("Level").text);
        Assert.Equal("Finished in " + Label("Time").text, Label("End Time").text);
    }

    [Fact]
    public void TheEndScreenShowsEachLevelsTimeAndTheTotal()
    {
        GlobalControl.instance.levels = new[] { 75.437, 12.5 };
        Load(3);
        Engine.Frame();
        // 75.437 s is 1 minute, 15 seconds and 43 hundredths; the total, 87.937 s, gives 01:27:93.
        Assert.Equal("Level 1: 01:15:43", Label("Lvl 1").text);
        Assert.Equal("Level 2: 00:12:50", Label("Lvl 2").text);
        Assert.Equal("Total: 01:27:93", Label("TOTAL").text);
    }

    [Fact]
    public void RestartGoesBackToLevel1AndTheNextFinishCountsFromLevel1Again()
    {
        Play("easy");
        Play(finishLevel);
        Play("wait 1");
        Play(finishLevel);
        Play("wait 1");
        Assert.Equal("End", Scene());
        // Copied, because the array is checked again after the restart.
        var levels = GlobalControl.instance.levels.ToArray();
        Assert.All(levels, time => Assert.InRange(time, 5, 6));

        Play("restart");
        Assert.Equal("Level 1", Scene());
        Play(finishLevel);
        Assert.Equal("Level 1", Label("Level").text);
        // The new finish must replace only level 1's time and leave level 2's.
        Assert.Equal(levels[1], GlobalControl.instance.levels[1]);
    }

    [Fact]
    public void QuitRaisesTheQuittingSignal()
    {
        // Build index 3 is the End scene, whose buttons include quit.
        Load(3);
        bool quitting = false;
        Action onQuit = () => quitting = true;
        Application.quitting += onQuit;
        Play("quit");
        // Removed so that the handler does not outlive this test in the static event.
        Application.quitting -= onQuit;
        Assert.True(quitting);
    }
}
