/*
 * Flies a rigidbody from the keyboard. W pushes it along its facing direction. Arrow keys and
 * Space change stored Euler angles by one degree per frame and apply them to the transform.
 */
using UnityEngine;

public class PlaneController : MonoBehaviour
{
    [SerializeField] private Rigidbody rigidBody;
    Vector3 rot;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.W))
        {
            EmitBoost(10.0f);
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            rot.x += 1.0f;
            // This branch applies the rotation after changing rot. The other keys apply it first,
            // so their change shows only on a later applied frame.
            transform.rotation = Quaternion.Euler(rot);
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.rotation = Quaternion.Euler(rot);
            rot.x += -1.0f;
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.rotation = Quaternion.Euler(rot);
            rot.y += 1.0f;
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.rotation = Quaternion.Euler(rot);
            rot.y += -1.0f;
        }

        if (Input.GetKey(KeyCode.Space))
        {
            transform.rotation = Quaternion.Euler(rot);
            rot.z += 1.0f;
        }



    }
    void EmitBoost(float power)
    {
        var direction = transform.TransformDirection(Vector3.forward);
        // Force is applied in the default force mode each frame W is held, with a power of 10.
        rigidBody.AddForce(direction * power);
    }
}
