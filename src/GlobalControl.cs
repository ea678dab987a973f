using UnityEngine;

/// <summary>
/// A single object that persists across scenes and holds the difficulty, the restart flag and the
/// level times.
/// </summary>
public class GlobalControl : MonoBehaviour
{
    public static GlobalControl instance; //us beiging static we let other scripts access this

    //Store the levels here, so it can be used in other scenes
    [Space]
    public double[] levels = new double[] { };

    public bool restart = false; //Used for restarting the game;

    //Difficulty modes
    public bool easy;
    public bool medium;
    public bool hard;

    private void Awake()
    {
        KeepOneInstanceOfTheObjectThroughoutAllTheScenes();
    }

    private void KeepOneInstanceOfTheObjectThroughoutAllTheScenes()
    {
        // The first instance survives scene loads. Any copy found when a scene reloads destroys
        // itself, so the stored values are kept.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
}
