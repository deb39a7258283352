/*
 * Loads sceneToLoad once both players stand inside the exit trigger, counting Brother and Sister
 * entries up and their exits down.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelExit : MonoBehaviour
{
    public string sceneToLoad;

    private int playersAtExit;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Exactly 2 is needed: the brother enters (1), the sister enters (2), and the next frame
        // loads the scene; if either walks out, the count drops back to 1.
        if(playersAtExit == 2)
        {
            SceneManager.LoadScene(sceneToLoad);
        }
    }

    void OnTriggerEnter2D(Collider2D otherCollision)
    {
        if(otherCollision.gameObject.tag == "Brother")
        {
            playersAtExit ++;
        }
        if(otherCollision.gameObject.tag == "Sister")
        {
            playersAtExit ++;
        }
    }

    void OnTriggerExit2D(Collider2D otherCollision)
    {
        if(otherCollision.gameObject.tag == "Brother")
        {
            playersAtExit --;
        }
        if(otherCollision.gameObject.tag == "Sister")
        {
            playersAtExit --;
        }
    }
}
