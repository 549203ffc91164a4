/*
 * Applies the frame-rate cap stored on the persistent GlobalControl at start and writes its own
 * value back every frame. It returns to scene 0 on Escape and reloads the current scene one second
 * after the first game over.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour
{
    public int maxFPS;
    bool gameHasEnded = false;
    // Start is called before the first frame update
    public void Start() {
        maxFPS = GlobalControl.Instance.maxFPS;
        Application.targetFrameRate = maxFPS;

    }

    public void UpdateSettings() {
        Application.targetFrameRate = maxFPS;
    }

    // Update is called once per frame
    public void Update() {
        if(Input.GetKey(KeyCode.Escape)) {
            SceneManager.LoadScene(0);
        }

        GlobalControl.Instance.maxFPS = maxFPS;

    }


    public void GameOver() {
        if(gameHasEnded == false) {
            // Set before the delayed restart, so repeated calls only schedule one reload, such as
            // one on every physics step while the player is below -1.
            gameHasEnded = true;
            Debug.Log("Game Over");

            Invoke("Restart",1);
        }
        
    }
    void Restart() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
