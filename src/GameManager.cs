using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public Text levelFailedText;
    public GameObject levelCompleteUI;

    [HideInInspector]
    public bool gameHasEnded = false;  // Lets the code know that the game has ended (Used after level is fail or completed)

    [HideInInspector]
    public bool levelComplete = false;  // Lets to code know if level is complete

    [Space]
    [Range(0, 10)]
    public float restartDelay;

    /// <summary>
    /// Safe to call repeatedly, because only the first call shows the panel.
    /// </summary>
    public void CompleteLevel()
    {
        DisplayLevelCompleteTextWhichAlsoTriggersLoadNextLvlTrigger();
    }

    public void EndGame() // Used in the PlayerCollision script
    {
        // A completed level can no longer be failed. This covers falling off after the finish.
        if (!levelComplete) //Triggers after lvl failed
        {
            DisplayEndTextAndRestartLevel();
        }
    }

    /// <summary>
    /// Called only by name through Invoke, so renaming it breaks the restart.
    /// </summary>
    void Restart() //Invoked in the Endgame method
    {
        RestartScene();
    }

    private void DisplayLevelCompleteTextWhichAlsoTriggersLoadNextLvlTrigger()
    {
        //Completes level. The UI panel also triggers the load next lvl script
        if (!levelComplete)
        {
            levelComplete = true;
            levelCompleteUI.SetActive(true);
        }
    }

    /// <summary>
    /// The gameHasEnded guard stops repeated collisions from queuing several reloads.
    /// </summary>
    private void DisplayEndTextAndRestartLevel()
    {
        if (!gameHasEnded)
        {
            gameHasEnded = true;
            levelFailedText.enabled = true;
            Invoke("Restart", restartDelay);
        }
    }

    private void RestartScene()
    {
        // Reloading the scene resets all of its objects, but GlobalControl and the EndTrigger
        // statics persist.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

}
