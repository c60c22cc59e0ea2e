using UnityEngine;

public class UserHelper : MonoBehaviour
{
    [SerializeField] private GameParameter gameParameter;

    // Start is called before the first frame update
    void Start()
    {
        // This assigns a forward push of 100 on z, replacing whatever value was there before.
        gameParameter.UserHelperPower = new Vector3(0.0f, 0.0f, 100.0f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
