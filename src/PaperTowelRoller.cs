using UnityEngine;

/// <summary>
/// Rolls while the sister's touch starts it, then reveals the ramp after rollTime seconds.
/// </summary>
public class PaperTowelRoller : MonoBehaviour
{
    public float rollTime;
    private float rollTimer;

    public GameObject paperTowelRamp;

    private bool rolling;

    // Start is called before the first frame update
    void Start()
    {
        rollTimer = rollTime;
    }

    // Update is called once per frame
    void Update()
    {
        if(rolling == true)
        {
            // Turns 20 degrees per second in the screen plane, about the axis through its own position.
            transform.RotateAround(transform.position, Vector3.forward, 20f * Time.deltaTime);
            rollTimer -= Time.deltaTime;
            // With rollTime 3, the ramp appears about 3 seconds after the sister's touch.
            if(rollTimer <= 0)
            {
                paperTowelRamp.SetActive(true);
                rolling = false;
            }
        }
        
    }

    void OnTriggerEnter2D(Collider2D otherCollision)
    {
        if(otherCollision.gameObject.tag == "Sister")
        {
            // Rolling starts only once, since rollTimer is never reset after it runs out.
            rolling = true;
        }
    }
}
