/*
 * Drives either sibling from one script, with playerToControl choosing which input axes and
 * buttons Update reads each frame until the level is over. Horizontal input sets x velocity and
 * flips the sprite, and a ClimbingSurface trigger turns on vertical control. Button1 differs per
 * sibling: the brother stands still and shows personalAction, while the sister crouches on press
 * and jumps on release. Jump uses up canJump, and landing on Ground or Surface through
 * OnCollisionEnter2D restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    public enum PlayerToControl{Brother, Sister}

    /// <summary>
    /// Set per instance; Update checks both branches, so each object reads only its own sibling's
    /// inputs.
    /// </summary>
    public PlayerToControl playerToControl;

    public float speed;
    public float jumpPower;

    /// <summary>
    /// Shown only while the brother holds BrotherButton1; the sister branch never touches it.
    /// </summary>
    public GameObject personalAction;

    private Rigidbody2D myRigidbody;

    private BoxCollider2D myBoxCollider;

    /// <summary>
    /// Cleared by Jump and set again only by a collision with Ground or Surface, giving one jump
    /// per landing.
    /// </summary>
    private bool canJump = true;

    private bool climbing;

    /// <summary>
    /// Set when Button1 is pressed and cleared on release; while set, horizontal input is ignored.
    /// </summary>
    private bool holdingJump;

    private Animator myAnimator;
    // Start is called before the first frame update
    void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
        myBoxCollider = GetComponent<BoxCollider2D>();
        myAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // LevelManager.instance is assigned in LevelManager.Start and must exist here. Once
        // gameOver is set, no input is read and the body keeps its last velocity.
        if(LevelManager.instance.gameOver != true)
        {
            if(playerToControl == PlayerToControl.Brother)
            {
                // Skipped while Button1 is held, so the x velocity zeroed at the press is then
                // left to physics.
                if(holdingJump == false)
                {
                    if(Input.GetAxisRaw("BrotherMovementHorizontal") < 0)
                    {
                    myAnimator.SetBool("isMoving", true);
                    // An x scale of -1 mirrors the sprite to face left, and 1 faces it right
                    // again.
                    transform.localScale = new Vector3 (-1f, 1f, 1f);
                    myRigidbody.velocity = new Vector3(-speed, myRigidbody.velocity.y, 0f);
                    }
                    else if(Input.GetAxisRaw("BrotherMovementHorizontal") > 0)
                    {
                    myAnimator.SetBool("isMoving", true);
                    transform.localScale = new Vector3 (1f, 1f, 1f);
                    myRigidbody.velocity = new Vector3(speed, myRigidbody.velocity.y, 0f);
                    }
                    else
                    {
                    myAnimator.SetBool("isMoving", false);
                    myRigidbody.velocity = new Vector3(0f, myRigidbody.velocity.y, 0f);
                    }
                }
                

                // A negative vertical axis moves up at +speed and a positive one down at -speed.
                // With no input, y is set to 0 every frame, which holds the player on the surface
                // against gravity.
                if(climbing == true)
                {
                    if(Input.GetAxisRaw("BrotherMovementVertical") < 0)
                    {
                        myAnimator.SetBool("climbing", true);
                        myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, speed, 0f);
                    }
                    else if(Input.GetAxisRaw("BrotherMovementVertical") > 0)
                    {
                        myAnimator.SetBool("climbing", true);
                        myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, -speed, 0f);
                    }
                    else
                    {
                        myAnimator.SetBool("climbing", true);
                        myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, 0f, 0f);
                    }
                }
                else
                {
                    myAnimator.SetBool("climbing", false);
                }

                // For the brother, Button1 never jumps; it stops horizontal motion and shows
                // personalAction until release.
                if(Input.GetButtonDown("BrotherButton1"))
                {
                    myAnimator.SetBool("holdingJump", true);
                    holdingJump = true;
                    personalAction.SetActive(true);
                    myRigidbody.velocity = new Vector3(0f, myRigidbody.velocity.y, 0f);
                    Debug.Log("BrotherButton1 has been pressed!");
                }
                else if(Input.GetButtonUp("BrotherButton1"))
                {
                    myAnimator.SetBool("holdingJump", false);
                    holdingJump = false;
                    personalAction.SetActive(false);

                    Debug.Log("BrotherButton1 has been released!");
                }

                if(Input.GetAxisRaw("BrotherButton2") > 0)
                {
                    myAnimator.SetBool("isHoldingAction",true);
                    Debug.Log("BrotherButton2 has been pressed!");
                }
                else
                {
                    myAnimator.SetBool("isHoldingAction",false);
                }
            }

            if(playerToControl == PlayerToControl.Sister)
            {
                if(holdingJump == false)
                {
                    if(Input.GetAxisRaw("SisterMovementHorizontal") < 0)
                    {
                    myAnimator.SetBool("isMoving", true);
                    transform.localScale = new Vector3 (-1f, 1f, 1f);
                    myRigidbody.velocity = new Vector3(-speed, myRigidbody.velocity.y, 0f);
                    }
                    else if(Input.GetAxisRaw("SisterMovementHorizontal") > 0)
                    {
                    myAnimator.SetBool("isMoving", true);
                    transform.localScale = new Vector3 (1f, 1f, 1f);
                    myRigidbody.velocity = new Vector3(speed, myRigidbody.velocity.y, 0f);
                    }
                    else
                    {
                    myAnimator.SetBool("isMoving", false);
                    myRigidbody.velocity = new Vector3(0f, myRigidbody.velocity.y, 0f);
                    }
                }
            
                if(climbing == true)
                {
                    if(Input.GetAxisRaw("SisterMovementVertical") < 0)
                    {
                        myAnimator.SetBool("climbing", true);
                        myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, speed, 0f);
                    }
                    else if(Input.GetAxisRaw("SisterMovementVertical") > 0)
                    {
                        myAnimator.SetBool("climbing", true);
                        myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, -speed, 0f);
                    }
                    else
                    {
                        myAnimator.SetBool("climbing", true);
                        myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, 0f, 0f);
                    }
                }
                else
                {
                    myAnimator.SetBool("climbing", false);
                }

                // The sister's press only starts the held pose; the jump itself happens on
                // release.
                if(Input.GetButtonDown("SisterButton1"))
                {
                    myAnimator.SetBool("holdingJump", true);
                    holdingJump = true;
                    Debug.Log("SisterButton1 has been pressed!");
                }
                else if(Input.GetButtonUp("SisterButton1"))
                {
                    myAnimator.SetBool("holdingJump", false);
                    // isGrounded is cleared even when Jump does nothing because canJump is false;
                    // only a new Ground or Surface collision sets it back.
                    myAnimator.SetBool("isGrounded", false);
                    holdingJump = false;
                    Jump();

                    Debug.Log("SisterButton1 has been released!");
                }

                if(Input.GetAxisRaw("SisterButton2") > 0)
                {
                    myAnimator.SetBool("isHoldingAction",true);
                    Debug.Log("SisterButton2 has been pressed!");
                }
                else
                {
                    myAnimator.SetBool("isHoldingAction",false);
                }
            }
        }
    }

    /// <summary>
    /// Keeps x and sets y to jumpPower, so the jump carries the current horizontal speed; another
    /// call before landing does nothing.
    /// </summary>
    void Jump()
    {
        if(canJump == true)
        {
            canJump = false;
            myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, jumpPower, 0f);
        }
        else
        {
            return;
        }
    }

    void OnTriggerEnter2D(Collider2D otherCollision)
    {
        if(playerToControl == PlayerToControl.Brother)
        {
        }

        if(playerToControl == PlayerToControl.Sister)
        {
        }

        if(otherCollision.gameObject.tag == "ClimbingSurface")
        {
            climbing = true;
            // Making this collider a trigger lets the player pass through solid geometry while
            // climbing. It then raises trigger events instead of collisions, so landing can't
            // restore canJump until this is undone.
            myBoxCollider.isTrigger = true;
        }

        
    }

    void OnTriggerExit2D(Collider2D otherCollision)
    {
        if(otherCollision.gameObject.tag == "ClimbingSurface")
        {
            climbing = false;
            // Restores solid collisions when leaving the surface, so OnCollisionEnter2D can fire
            // again.
            myBoxCollider.isTrigger = false;
        }
    }

    void OnCollisionEnter2D(Collision2D otherCollision)
    {
        // Either tag counts as a landing, and contact direction isn't checked, so touching a side
        // also restores the jump.
        if(otherCollision.gameObject.tag == "Ground" || otherCollision.gameObject.tag == "Surface")
        {
            canJump = true;
            myAnimator.SetBool("isGrounded", true);
        }
    }
}
