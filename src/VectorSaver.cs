using UnityEngine;

public class VectorSaver : MonoBehaviour
{
    private const int SAVE_MAX_FRAME = 180;
    Vector3[] positionList = new Vector3[SAVE_MAX_FRAME];
    int saveFrame = 0;

    // Start is called before the first frame update
    void Start()
    {
        InitVectorList();
    }

    public void SavePosition(Vector3 vector)
    {
        //プレイヤーリストをシフト;
        for(int i = SAVE_MAX_FRAME - 2; i >= 0; --i)
        {
            positionList[i + 1] = positionList[i];
        }

        //先頭に代入
        positionList[0] = vector;

        ++saveFrame;
        // saveFrame counts the valid entries and is capped at the buffer size.
        if(saveFrame > SAVE_MAX_FRAME)
        {
            saveFrame = SAVE_MAX_FRAME;
        }
    }

    public void InitVectorList()
    {
        for (int i = 0; i < SAVE_MAX_FRAME; ++i)
        {
            positionList[i] = Vector3.zero;
        }

        saveFrame = 0;
    }

    public Vector3[] GetVectorList()
    {
        return positionList;
    }

    public Vector3 GetDirection()
    {
        // Gives the newest position minus the oldest saved one; zero if nothing has been saved yet.
        return positionList[0] - positionList[Mathf.Max(saveFrame-1, 0)];
    }
}
