using UnityEngine;
using UnityEngine.UI;

public class AllLevelTimes : MonoBehaviour
{
    /// <summary>
    /// The array is sized from GlobalControl when this component is created, so GlobalControl must
    /// already exist in a loaded scene first.
    /// </summary>
    string[] levelTimes = new string[GlobalControl.instance.levels.Length];

    Text total;

    Text[] childText; // An array of all child object text components

    //Used to store the needed values for display
    double totalTimes;
    double hundredths;
    double seconds;
    double minutes;

    void Start()
    {
        DisplayEndTimeForEachLevelAndTotalTimeForAllLevels();
    }

    private void DisplayEndTimeForEachLevelAndTotalTimeForAllLevels()
    {
        for (int i = 0; i < GlobalControl.instance.levels.Length; i++)
        {
            // Two decimal places of the seconds. For example, 75.437 gives 7543 % 100 = 43
            // hundredths, 15 seconds and 1 minute, shown as 01:15:43.
            hundredths = (int)(GlobalControl.instance.levels[i] * 100) % 100;
            seconds = (int)(GlobalControl.instance.levels[i] % 60);
            minutes = (int)(GlobalControl.instance.levels[i] / 60);

            levelTimes[i] = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths);
            totalTimes += GlobalControl.instance.levels[i];

        }

        //Finds the child objects in order to update their components, needed for displaying all times at the end of the game
        childText = GameObject.FindWithTag("AllTimes").GetComponentsInChildren<Text>();

        int index = 0;
        // Labels are filled in child order and only while their names run "Lvl 1", "Lvl 2" and so
        // on. A label that is out of order stops the ones after it from matching.
        for (int i = 0; i < childText.Length; i++)
        {
            if (childText[i].gameObject.name == string.Format("Lvl {0}", index + 1))
            {
                //Adds the time of the level to the actual text
                childText[i].text += levelTimes[index];
                index++;
            }
        }

        //Display total End time

        hundredths = (int)(totalTimes * 100) % 100;
        seconds = (int)(totalTimes % 60);
        minutes = (int)(totalTimes / 60);

        total = GameObject.Find("TOTAL").GetComponent<Text>();
        // Appends rather than replaces, so the label's own text is kept as a prefix.
        total.text += string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths);
    }
}
