/*
 * Handles the menu buttons: it loads scene 1 to start, sets the GameManager frame cap to 300 and
 * applies it, or quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainMenu : MonoBehaviour
{
    //Method for start button
    public void GamingTime() {
        SceneManager.LoadScene(1);
    }
    public void TestFrameRateSet() {
        FindObjectOfType<GameManager>().maxFPS = 300;
        FindObjectOfType<GameManager>().UpdateSettings();
    }
    //Method for quit button
    public void GameEnd() {
        Application.Quit();
    }

}
