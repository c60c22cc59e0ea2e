using UnityEngine;

/// <summary>
/// Reads the left button each frame and calls the registered methods on down, while held and on
/// release; the pointer's path while held gives the flick direction.
/// </summary>
public class InputManager : MonoBehaviour
{
    public delegate void InputMethod();

    [SerializeField] private VectorSaver vectorSaver;

    private InputMethod execInputDownMethod;
    private InputMethod execInputPressMethod;
    private InputMethod execInputReleaseMethod;
    private InputMethod execInputInfomationWidget;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A new press starts a new path.
            vectorSaver.InitVectorList();
            execInputInfomationWidget?.Invoke();
            execInputDownMethod?.Invoke();
        }

        if (Input.GetMouseButton(0))
        {
            vectorSaver.SavePosition(Input.mousePosition);
            execInputPressMethod?.Invoke();
        }

        if (Input.GetMouseButtonUp(0))
        {
            execInputReleaseMethod?.Invoke();
        }
    }

    public void SetExecInputDownMethod(InputMethod method)
    {
        execInputDownMethod = method;
    }

    public void SetExecInputPressMethod(InputMethod method)
    {
        execInputPressMethod = method;
    }

    public void SetExecInputReleaseMethod(InputMethod method)
    {
        execInputReleaseMethod = method;
    }

    public void SetExecInputInfomationWidget(InputMethod method)
    {
        execInputInfomationWidget = method;
    }

    /// <summary>
    /// The move from the oldest to the newest saved position; screen x is world x and screen y is
    /// world z (forward).
    /// </summary>
    public Vector3 GetFlickDirection()
    {
        Vector3 direction = vectorSaver.GetDirection();
        return new Vector3(direction.x, 0.0f, direction.y);
    }
}
