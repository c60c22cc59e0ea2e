using UnityEngine;

public class gatterSafe : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Moves the children named Left and Right to x = ±fWidth/2 in world space; for example a width
    /// of 4 places them at -2 and 2.
    /// </summary>
    public void SetGatterSafePos(float fWidth)
    {
        // Includes this object's own transform, which is skipped unless named Left or Right.
        var children = GetComponentsInChildren<Transform>();

        foreach (var child in children)
        {
            if (child.name == "Left")
            {
                child.position = new Vector3(-fWidth * 0.5f, child.position.y, child.position.z);
            }

            if (child.name == "Right")
            {
                child.position = new Vector3(fWidth * 0.5f, child.position.y, child.position.z);
            }

        }



    }
}
