using UnityEngine;

/// <summary>
/// Snaps this platform to a set position and rotation when the sister lands on it.
/// </summary>
public class FlippingPlatform : MonoBehaviour
{
    public Vector3 positionToMoveTo;
    public Vector3 rotationToMoveTo;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D otherCollision)
    {
        if(otherCollision.gameObject.tag == "Sister")
        {
            transform.position = positionToMoveTo;
            // Euler angles in degrees; reapplied on every new sister collision, with the same
            // result.
            transform.eulerAngles = rotationToMoveTo;
        }
    }
}
