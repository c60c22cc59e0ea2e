/*
 * Steers toward the object named "pinSpawner", setting velocity to 50 along its forward axis each
 * frame. On its first collision it spawns the effect and destroys itself.
 */
using UnityEngine;

public class HomingMissile : MonoBehaviour
{
    [SerializeField]
    private Rigidbody rigidBody;
    [SerializeField]
    private GameObject effect;
    [SerializeField]
    private GameObject target;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("pinSpawner");
    }

    // Update is called once per frame
    void Update()
    {
        // At 60 frames per second the factor is about 0.017, so each frame closes under 2% of the
        // remaining turn.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), Time.deltaTime * 1.0f);

        var direction = transform.TransformDirection(Vector3.forward);
        rigidBody.velocity = direction * 50.0f;
    }

    private void OnCollisionEnter(Collision collision)
    {
        Instantiate(effect, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
