/*
 * Loads scenes by build index and records the chosen difficulty and restart request on the
 * persistent shared object that later scenes read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public void LoadNextLvl()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void RestartGame()
    {
        // The restart flag makes the end trigger zero its level counters on the next completion.
        GlobalControl.instance.restart = true;
        SceneManager.LoadScene(1); //Loads Easy difficulty
    }

    public void Easy()
    {
        GlobalControl.instance.easy = true;
        // Clearing the other two keeps exactly one mode set.
        GlobalControl.instance.medium = GlobalControl.instance.hard = false;
        LoadNextLvl();
    }

    public void Medium()
    {
        GlobalControl.instance.medium = true;
        GlobalControl.instance.easy = GlobalControl.instance.hard = false;
        LoadNextLvl();
    }

    public void Hard()
    {
        GlobalControl.instance.hard = true;
        GlobalControl.instance.easy = GlobalControl.instance.medium = false;
        LoadNextLvl();
    }
}
