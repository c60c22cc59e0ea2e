using UnityEngine;

/// <summary>
/// SetGiant currently does nothing.
/// </summary>
public class GiantBall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetGiant()
    {
        
    }
}
