using UnityEngine;

/// <summary>
/// The brother sets the vase wobbling; unless the sister steadies it within wobblingTime, it breaks
/// and the game ends.
/// </summary>
public class Vase : MonoBehaviour
{
    private bool wobblingActive;

    public float wobblingTime = 2f;

    private float wobblingTimer;

    private bool sisterInPlace;

    private Animator myAnimator;

    // Start is called before the first frame update
    void Start()
    {
        // Timer counts down from wobblingTime, which defaults to 2 seconds.
        wobblingTimer = wobblingTime;
        myAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(wobblingActive == true)
        {
            wobblingTimer -= Time.deltaTime;
            // Once at zero, the wobble ends and BreakVase runs once, so StartGameOver is queued once.
            if(wobblingTimer <= 0)
            {
                wobblingActive = false;
                BreakVase();
            }
        }

        // The sister can still steady the vase after the timer runs out, but the queued game-over
        // call remains.
        if(sisterInPlace == true)
        {
            if(Input.GetAxisRaw("SisterButton2") > 0)
            {
                StopWobbling();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D otherCollision)
    {
        if(otherCollision.gameObject.tag == "Brother")
        {
            // Each entry by the brother restarts wobbling without resetting the timer.
            StartWobbling();
        }

        if(otherCollision.gameObject.tag == "Sister")
        {
            sisterInPlace = true;
            Debug.Log("Sister in place is true");
        }
    }

    void OnTriggerExit2D(Collider2D otherCollision)
    {
        if(otherCollision.gameObject.tag == "Sister")
        {
            sisterInPlace = false;
            Debug.Log("Sister in place is false");
        }
    }

    void StartWobbling()
    {
        myAnimator.SetBool("wobbling", true);
        wobblingActive = true;
    }

    void StopWobbling()
    {
        myAnimator.SetBool("wobbling", false);
        wobblingActive = false;
        // Restores the full time so the next wobble gets the whole window again.
        wobblingTimer = wobblingTime;
    }

    void BreakVase()
    {
        myAnimator.SetBool("falling", true);

        // One second for the falling animation before the vase shows as broken and the game ends.
        Invoke("StartGameOver", 1f);
    }

    void StartGameOver()
    {
        myAnimator.SetBool("broken", true);
        LevelManager.instance.ActivateGameOver();
    }
}
