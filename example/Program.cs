using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the game from typed commands, one a line, until quit or the end of the input, and shows
/// the screen after each.
/// </summary>
public class Program
{
    const string usage = "usage: a button's name | hold KEYS SECONDS (keys comma-separated: w,a,s,d,up,down,left,right) | wait SECONDS";

    static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        GameScenes.Start();
        ShowScreen();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            if (!GameScenes.Play(line))
                Console.WriteLine(usage);
            else if (!quit)
                ShowScreen();
        }
    }

    /// <summary>
    /// The scene's name, every active and enabled text, and where the ball, the camera and the
    /// moving obstacles are.
    /// </summary>
    static void ShowScreen()
    {
        Console.WriteLine(SceneManager.GetActiveScene().name);
        foreach (var gameObject in Engine.objects.Where(g => g.activeInHierarchy))
        {
            var text = gameObject.GetComponent<Text>();
            if (text != null && text.enabled)
                Console.WriteLine("  {0}: {1}", gameObject.name, text.text);
            if (gameObject.GetComponent<Rigidbody>() != null || gameObject.GetComponent<CameraFollowPlayer>() != null || gameObject.GetComponent<MovingObject>() != null)
                Console.WriteLine("  {0} at {1}", gameObject.name, gameObject.transform.position);
        }
    }
}
