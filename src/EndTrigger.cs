using UnityEngine;
using UnityEngine.UI;

public class EndTrigger : MonoBehaviour
{
    public GameManager gameManager;
    public Text levelText;
    public Timer timer;

    /// <summary>
    /// These are static, so they survive scene loads and count levels across the whole run. They
    /// are cleared only by the restart flag.
    /// </summary>
    static int currentLevel = 0; // Used to identify what level is completed
    static int levelNumber = 0; // Used to display the level number

    void OnTriggerEnter()
    {
        // The reset happens lazily at the next finish trigger, not when the game is restarted.
        if (GlobalControl.instance.restart)
            ResetLevelNumbersIfGameRestartsWithRestartButton(); // If user starts new game, next tiem he reaches Lvl 1 we reset the values

        // A failed or already completed level does not record a time or advance the counters.
        if (!gameManager.gameHasEnded && !gameManager.levelComplete)
        {
            CompleteLevel();
            DisplayLevelNumber();
            DisplayEndTime();
            StoreEndTimeInGlobalControl();
        }
    }

    private void ResetLevelNumbersIfGameRestartsWithRestartButton()
    {
        levelNumber = 0;
        currentLevel = 0;
        GlobalControl.instance.restart = false;
    }

    private void CompleteLevel()
    {
        gameManager.CompleteLevel();
    }

    private void DisplayLevelNumber()
    {
        levelText.text += ++levelNumber;
    }

    private void DisplayEndTime()
    {
        timer.DisplayTimeWhenLevelComplete();
    }

    private void StoreEndTimeInGlobalControl()
    {
        // The index must stay below levels.Length. More finish triggers than array slots will
        // throw.
        GlobalControl.instance.levels[currentLevel] = timer.LevelCompleteTime();
        currentLevel++;
    }
}
