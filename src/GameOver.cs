/*
 * Game-over screen that ignores both players' Button1 until gameOverAnimationTimer seconds after
 * Activate, then reloads the active scene by name on either press. LevelManager calls Activate
 * when it shows this screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public float gameOverAnimationTimer;

    private bool canContinue = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButton("BrotherButton1") || Input.GetButton("SisterButton1"))
        {
            if(canContinue == true)
            {
                RestartLevel();
            }

        }
    }

    void RestartLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Activate()
    {
        Invoke("AllowRestart", gameOverAnimationTimer);
    }

    void AllowRestart()
    {
        canContinue = true;
    }
}
