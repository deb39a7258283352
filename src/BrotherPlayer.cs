using UnityEngine;

/// <summary>
/// Simple horizontal mover at a fixed speed of 1 unit per second each way.
/// </summary>
public class BrotherPlayer : MonoBehaviour
{
    private Rigidbody2D myRigidbody;

    // Start is called before the first frame update
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Raw axis input gives -1, 0 or 1 with no smoothing, so movement starts and stops
        // instantly.
        if(Input.GetAxisRaw("BrotherMovementHorizontal") < 0)
        {
            myRigidbody.velocity = new Vector3(-1f, myRigidbody.velocity.y, 0f);
        }
        else if(Input.GetAxisRaw("BrotherMovementHorizontal") > 0)
        {
            myRigidbody.velocity = new Vector3(1f, myRigidbody.velocity.y, 0f);
        }
        else
        {
            myRigidbody.velocity = new Vector3(0f, myRigidbody.velocity.y, 0f);
        }
    }
}
