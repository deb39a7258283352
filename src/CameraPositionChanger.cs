using UnityEngine;

/// <summary>
/// Moves a camera to a fixed position the first time either player enters this trigger.
/// </summary>
public class CameraPositionChanger : MonoBehaviour
{
    public GameObject camera;

    public Vector3 positionToMoveTo;

    private bool changedPosition;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Brother" || collision.gameObject.tag == "Sister")
        {
            // Only the first entry counts; later entries by either player leave the camera where
            // it is.
            if(changedPosition == true)
            {
                return;
            }

            camera.transform.position = positionToMoveTo;
            changedPosition = true;
        }
    }
}
