using UnityEngine;

/// <summary>
/// When the sister touches the cord, the climbable object appears and toaster1 is swapped for
/// toaster2.
/// </summary>
public class ToasterCordActivator : MonoBehaviour
{
    public GameObject climbableObject;
    public GameObject toaster1;
    public GameObject toaster2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D otherCollision)
    {
        if(otherCollision.gameObject.tag == "Sister")
        {
            climbableObject.SetActive(true);
            toaster1.SetActive(false);
            toaster2.SetActive(true);
        }
    }
}
