using UnityEngine;

/// <summary>
/// Any object carrying a Player component that enters this area ends the game.
/// </summary>
public class GameOverArea : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D otherCollision)
    {
        if(otherCollision.gameObject.GetComponent<Player>() != null)
        {
            LevelManager.instance.ActivateGameOver();
        }
    }
}
