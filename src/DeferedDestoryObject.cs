using UnityEngine;

/// <summary>
/// Hides the object, without destroying it, each time destoryTime seconds have passed since it was
/// shown.
/// </summary>
public class DeferedDestoryObject : MonoBehaviour
{
    [SerializeField]
    private int destoryTime = 0;
    private float counter = 0;
    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        counter += Time.deltaTime;
        // Strictly greater, so a time of 0 hides it on its first frame.
        if(counter > destoryTime)
        {
            gameObject.SetActive(false);
            counter = 0;
        }
    }
}
