using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text timerText;
    public Text endTimeText; //Displays end time, so player can see the time it took to complete the sector

    public PlayerMovement player;
    public GameManager gameManager;

    double decreaseTimer;
    double time;
    double hundredths;
    double seconds;
    double minutes;

    [HideInInspector]
    public double levelCompleteTime;

    void Update()
    {
        if (!player.startedMoving) //Decreases the timer value until the player makes the 1st move
            HowMuchToDecreaseTimerUntilFirstMovement();

        // The clock freezes on fail or completion, so the last shown value is the recorded time.
        if (player.startedMoving && !gameManager.gameHasEnded && !gameManager.levelComplete) //Makes the timer display only while the player is moving
            ShowTimerAndSaveTimeWhenLevelComplete();
    }

    void HowMuchToDecreaseTimerUntilFirstMovement()
    {
        // Re-anchors the start to now until the first move, so time counts from the first key
        // press.
        decreaseTimer = Time.time; //Decrease initial time
    }

    void ShowTimerAndSaveTimeWhenLevelComplete()
    {
        levelCompleteTime = time = Time.time - decreaseTimer;

        hundredths = (int)(time * 100) % 100;
        seconds = (int)(time % 60);
        minutes = (int)(time / 60);

        timerText.text = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths); //Displays updated time
    }

    public double LevelCompleteTime()
    {
        return levelCompleteTime;
    }

    public void DisplayTimeWhenLevelComplete()
    {
        // Uses the fields from the last timer update. It must be called after the timer has run at
        // least once, or it shows 00:00:00.
        endTimeText.text += string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths); //Displays updated time
    }
}
