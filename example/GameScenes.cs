using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does what the editor's scenes and the player do: hands the build list to the SceneManager,
/// creates each scene's objects with their inspector values, clicks buttons and holds keys. The
/// tests load these same scenes.
/// </summary>
public class GameScenes
{
    public static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>(); // The buttons on the current screen

    public static void Start()
    {
        SceneManager.scenes.Clear();
        AddScene("Menu", BuildMenu);
        AddScene("Level 1", () => BuildLevel(false, false));
        AddScene("Level 2", () => BuildLevel(true, true));
        AddScene("End", BuildEnd);
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>
    /// Runs one typed command: a button's name, "hold KEYS SECONDS" or "wait SECONDS". Returns
    /// false for a line that it does not understand.
    /// </summary>
    public static bool Play(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && buttons.TryGetValue(words[0], out var click))
        {
            click();
            Engine.Frame();
            return true;
        }

        bool hold = words.Length == 3 && words[0] == "hold";
        bool wait = words.Length == 2 && words[0] == "wait";
        if (!(hold || wait) || !float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            return false;

        if (hold)
            Engine.keys.UnionWith(words[1].Split(','));
        for (int i = 0; i < Math.Round(seconds / Engine.step); i++)
            Engine.Frame();
        Engine.keys.Clear();
        return true;
    }

    static void AddScene(string name, Action build)
    {
        SceneManager.scenes.Add((name, () => { buttons.Clear(); build(); }));
    }

    static void BuildMenu()
    {
        new GameObject("GlobalControl").AddComponent<GlobalControl>().levels = new double[2]; // One time for each level
        var levelManager = new GameObject("LevelManager").AddComponent<LevelManager>();
        AddButton("easy", levelManager.Easy);
        AddButton("medium", levelManager.Medium);
        AddButton("hard", levelManager.Hard);
    }

    /// <summary>
    /// A track 15 wide with a fixed obstacle in its middle, then a moving one: a wall that rises
    /// and falls across the track, or a block that goes left and right.
    /// </summary>
    static void BuildLevel(bool obstacleMovesLeftAndRight, bool firstPerson)
    {
        AddBox("Ground", new Vector3(0, 0, 50), new Vector3(15, 1, 110));
        // Made before the ball, so that its Update runs first and sees the first key press a frame
        // after the ball does, as a script execution order would set it
        var timer = new GameObject("Timer").AddComponent<Timer>();

        var ball = AddBox("Ball", new Vector3(0, 1, 0), new Vector3(1, 1, 1));
        ball.tag = "Player";
        var movement = ball.AddComponent<PlayerMovement>();
        movement.rb = ball.AddComponent<Rigidbody>();
        movement.zForce = 500;
        movement.xForce = 50;
        ball.AddComponent<PlayerCollision>().movement = movement;

        AddBox("Obstacle", new Vector3(0, 1, 30), new Vector3(3, 1, 1)).tag = "Obstacle";
        var movingBox = AddBox("Moving Obstacle", new Vector3(obstacleMovesLeftAndRight ? -6 : 0, 1, 60), new Vector3(obstacleMovesLeftAndRight ? 3 : 15, 1, 1));
        movingBox.tag = "Obstacle";
        var movingObject = movingBox.AddComponent<MovingObject>();
        movingObject.movingObject = movingBox.transform;
        movingObject.moveVertically = obstacleMovesLeftAndRight;
        movingObject.startDelay = 1;
        movingObject.heightMaxLimit = 3;

        var camera = new GameObject("Main Camera").AddComponent<CameraFollowPlayer>();
        camera.player = ball.transform;
        camera.offset = new Vector3(0, 2, -5);
        camera.FirstPerson = firstPerson;

        var panel = new GameObject("Level Complete");
        panel.AddComponent<LevelManager>();
        panel.AddComponent<LevelCompleteAnimation>();
        var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.levelFailedText = AddLabel("Level Failed", "LEVEL FAILED", null);
        gameManager.levelFailedText.enabled = false;
        gameManager.levelCompleteUI = panel;
        gameManager.restartDelay = 1;

        timer.timerText = AddLabel("Time", "00:00:00", null);
        timer.endTimeText = AddLabel("End Time", "Finished in ", panel);
        timer.player = movement;
        timer.gameManager = gameManager;

        var finish = AddBox("Finish", new Vector3(0, 1, 100), new Vector3(15, 3, 2));
        finish.GetComponent<Collider>().isTrigger = true;
        var endTrigger = finish.AddComponent<EndTrigger>();
        endTrigger.gameManager = gameManager;
        endTrigger.levelText = AddLabel("Level", "Level ", panel);
        endTrigger.timer = timer;
        panel.SetActive(false);
    }

    static void BuildEnd()
    {
        var allTimes = new GameObject("All Times") { tag = "AllTimes" };
        AddLabel("Lvl 1", "Level 1: ", allTimes);
        AddLabel("Lvl 2", "Level 2: ", allTimes);
        AddLabel("TOTAL", "Total: ", allTimes);
        allTimes.AddComponent<AllLevelTimes>();

        var buttonScripts = new GameObject("Buttons");
        AddButton("restart", buttonScripts.AddComponent<LevelManager>().RestartGame);
        AddButton("quit", buttonScripts.AddComponent<ExitGame>().Quit);
    }

    static GameObject AddBox(string name, Vector3 position, Vector3 size)
    {
        var box = new GameObject(name);
        box.transform.position = position;
        box.transform.localScale = size;
        box.AddComponent<Collider>();
        return box;
    }

    static Text AddLabel(string name, string text, GameObject parent)
    {
        var label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        if (parent != null)
            label.transform.SetParent(parent.transform);
        return label;
    }

    static void AddButton(string name, Action click)
    {
        AddLabel(name, name, null);
        buttons[name] = click;
    }
}

/// <summary>
/// Stands in for the level-complete panel's animation, whose event calls LoadNextLvl when it ends.
/// </summary>
public class LevelCompleteAnimation : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<LevelManager>().Invoke("LoadNextLvl", 1);
    }
}
