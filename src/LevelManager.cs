using UnityEngine;

/// <summary>
/// Per-level manager reached through a static instance set in Start.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    public GameObject gameOverScreen;
    public GameObject speechBubble;

    public bool gameOver;

    public AudioSource levelMusic;
    // Start is called before the first frame update
    void Start()
    {
        // Other scripts that use instance before this Start runs will find it unset.
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Stops the music and shows the speech bubble, then brings up the game over screen a second
    /// later.
    /// </summary>
    public void ActivateGameOver()
    {
        gameOver = true;
        levelMusic.Stop();
        speechBubble.SetActive(true);
        Invoke("ActualGameOver", 1f);

    }

    void ActualGameOver()
    {
        gameOverScreen.SetActive(true);
        // The game over screen object must carry a GameOver component.
        gameOverScreen.GetComponent<GameOver>().Activate();
    }

}
