using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Win screen; either player's first button returns to the menu.
/// </summary>
public class GameOverWinner : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButton("BrotherButton1") || Input.GetButton("SisterButton1"))
        {
            ToMainMenu();
        }
    }

    void ToMainMenu()
    {
        // Build index 0 is taken to be the main menu scene.
        SceneManager.LoadScene(0);
    }
}
