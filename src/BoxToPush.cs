/*
 * Lets the brother shove this box to the right and then lets it drop straight down. While he is
 * inside its trigger and holding BrotherButton2, Update sets the x velocity; touching ground keeps
 * the box kinematic. Leaving the ground trigger makes it dynamic with X and rotation frozen, and
 * the falling flag stops all further pushing.
 */
using UnityEngine;

public class BoxToPush : MonoBehaviour
{
    private bool canBePushed = false;

    private bool isFalling = false;
    public float pushingSpeed;

    private Rigidbody2D myRigidbody;
    // Start is called before the first frame update
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // isFalling is never cleared, so once the box has dropped it can't be pushed again.
        if(canBePushed == true && isFalling == false)
        {
            if(Input.GetAxisRaw("BrotherButton2") > 0)
            {
                // The axis only gates the push, so any press pushes at full pushingSpeed, and the
                // sign of pushingSpeed alone sets the direction.
                myRigidbody.velocity = new Vector3 (pushingSpeed, myRigidbody.velocity.y, 0f);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D otherCollision)
    {
        if(otherCollision.gameObject.tag == "Brother")
        {
            canBePushed = true;
        }

    }

    void OnCollisionStay2D(Collision2D otherCollision)
    {
        if(otherCollision.gameObject.tag == "Ground")
        {
            myRigidbody.bodyType = RigidbodyType2D.Kinematic;
        }
    }

    void OnTriggerExit2D(Collider2D otherCollision)
    {
        if(otherCollision.gameObject.tag == "Brother")
        {
            canBePushed = false;
            myRigidbody.velocity = new Vector3 (0f, myRigidbody.velocity.y, 0f);
        }

        if(otherCollision.gameObject.tag == "Ground")
        {
            isFalling = true;
            myRigidbody.bodyType = RigidbodyType2D.Dynamic;
            myRigidbody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
        }
    }

    void OnCollisionExit2D(Collision2D otherCollision)
    {

    }
}
