using UnityEngine;

/// <summary>
/// One pin of the rack. It is down once it has tipped more than 45 degrees from the rotation it
/// was set with, and stays down.
/// </summary>
public class pinScript : MonoBehaviour
{
    private const float FALL_ANGLE = 45.0f;

    [SerializeField] private bool bStand = true;

    private Vector3 standPosition;
    private Quaternion standRotation = Quaternion.identity;

    // Start is called before the first frame update
    void Start()
    {
        // pinSpawner places the pin after Instantiate, so the pose is taken here.
        standPosition = transform.position;
        standRotation = transform.rotation;
    }

    public bool GetStandFlag()
    {
        if (bStand && Quaternion.Angle(standRotation, transform.rotation) > FALL_ANGLE)
        {
            bStand = false;
        }
        return bStand;
    }

    public void SetStandPin(bool flag)
    {
        bStand = flag;
    }

    // 次の投球のために立っているピンを元の位置に戻す
    public void FixedPosition()
    {
        transform.position = standPosition;
        transform.rotation = standRotation;

        Rigidbody rigidBody = GetComponent<Rigidbody>();
        rigidBody.velocity = Vector3.zero;
        rigidBody.angularVelocity = Vector3.zero;
    }
}
