using UnityEngine;

public class RotateViewer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns by 1 degree per frame, so the spin speed follows the frame rate.
        this.transform.Rotate(new Vector3(0.0f,1.0f,0.0f));
    }
}
