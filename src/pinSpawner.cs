/*
 * Builds a triangular rack of pins under this object, one row larger each time a fresh rack is
 * made. Each frame it counts standing and fallen pins to drive the strike, spare and combo display
 * on UIcontroll. CountStandPin must run before CheckPinMovement, because the turn timer compares
 * the new count with the one saved a frame earlier. Once the ball passes the back row or reaches
 * the gutter, the timer waits for the count to settle and then keeps calling Ruler.NextTurn until
 * RelocatePin rebuilds the rack or keeps the standing pins.
 */
using UnityEngine;

public class pinSpawner : MonoBehaviour
{
    /// <summary>
    /// Horizontal spacing between neighbouring pins; unused, as SetPinRow spaces pins by its local
    /// radius.
    /// </summary>
    private const float PIN_SPACE = 18.5f;

    private const float PIN_WALL_SPACE = 6.95f;
    private const float STANDARD_RATE = 0.05f;
    /// <summary>
    /// Seconds the standing count must stay unchanged, after timing starts, before the turn ends;
    /// the gutter case in CheckPinMovement waits 2 seconds instead.
    /// </summary>
    private const float TURN_END_TIME = 4f;
    private const int MAX_PIN_NUM = 1000;
    private const int MIN_PIN_NUM = 10;

    [SerializeField] private GameObject pinPrefab;
    [SerializeField] private GameObject ballObj;
    [SerializeField] private GameRuler Ruler;
    /// <summary>
    /// SetPinRow adds one before building, so the first rack has 4 rows with 1+2+3+4 = 10 pins, the
    /// next has 15 and the one after has 21.
    /// </summary>
    int nPinRow = 3;
    [SerializeField] private GameObject gatterlane;
    [SerializeField] private UIController UIcontroll;

    [SerializeField] private int nNumStandPin;
    
    /// <summary>
    /// Holds the previous frame's standing count so CheckPinMovement can tell whether any pin fell
    /// this frame.
    /// </summary>
    private int nOldStandPin;
    [SerializeField] private int nNumKnocdownPin;

    [SerializeField] private Vector3 PinSetPos;

    /// <summary>
    /// Counts pins down since the rack was built, across both rolls, as total minus standing. With
    /// 10 pins, knocking 6 and then, after RemovePin destroys those 6, knocking the other 4 gives
    /// 10, which Update shows as a spare.
    /// </summary>
    [SerializeField] private int nFramePinNum = 0;

    private int nAllPinNum;

    // Set when the rack is kept for another roll, so clearing it then is a spare, not a strike.
    private bool bRackKept;

    private float fDetectStart;
    private float fDetectEnd;

    [SerializeField] private bool bTurnCheck;
    [SerializeField] private bool bNextTurn;

    /// <summary>
    /// Holds the z of the back row relative to PinSetPos, without this object's position added; the
    /// ball crossing it starts the turn timer.
    /// </summary>
    private float fPosZ_LastColum;

    /// <summary>
    /// Together with PinWallMIN, forms a world-space box extending 5 units past the outer pins; any
    /// standing pin that leaves the box is forced down by KnockPin.
    /// </summary>
    [SerializeField] private Vector3 PinWallMAX;
    [SerializeField] private Vector3 PinWallMIN;

    // Start is called before the first frame update
    void Start()
    {
        nNumStandPin = 0;
        nOldStandPin = 0;
        nNumKnocdownPin = 0;
        nAllPinNum = 0;
        fPosZ_LastColum = 0.0f;

        PinWallMAX = Vector3.zero;
        PinWallMIN = Vector3.zero;

        ResetAllFlag();
        SetPinRow();
    }

    // Update is called once per frame
    void Update()
    {
        CountStandPin();
        CheckPinMovement();

        // The combo shown is the count of fallen pins still in the rack this frame.
        UIcontroll.SetCombo(nNumKnocdownPin);

        // A strike is shown while every pin in the rack is down on its first roll; otherwise a
        // spare is shown once the knocked-down total reaches the rack size.
        if (nNumKnocdownPin == nAllPinNum && !bRackKept)
        {
            UIcontroll.SetDrawStrike(true);
        }
        else if(nFramePinNum == nAllPinNum)
        {
            UIcontroll.SetDrawSpare(true);
        }
    }

    /// <summary>
    /// Returns turn detection to its waiting phase; this is the only place bNextTurn is cleared, so
    /// it stops the per-frame NextTurn calls.
    /// </summary>
    private void ResetAllFlag()
    {
        bTurnCheck = false;
        bNextTurn = false;

        fDetectStart = 0.0f;
        fDetectEnd = 0.0f;
    }

    public void RespawnPin()
    {

        DeleatePin();
        SetPinRow();
        ResetAllFlag();

    }

    private void SetPinRow()
    {
        //三角形の大きさ
        //ロビー、本番シーンでずれがあるので
        const float radius = 0.925f;

        nAllPinNum = 0;

        nPinRow++;

        int x = 0;
        int y = 0;
        float posZ = 0f;

        for (x = 0; x < nPinRow; x++)
        {
            // Rows are √3/2·radius apart, the height of an equilateral triangle with side radius,
            // so pins in neighbouring rows are also radius apart; row x sits about x·0.801 units
            // back.
            posZ = x * Mathf.Sqrt(3) * radius * 0.5f;

            for (y = 0; y <= x; y++)
            {
                GameObject pin = Instantiate(pinPrefab);
                // Parenting lets this class find, count and delete the pins with
                // GetComponentsInChildren.
                pin.transform.parent = transform;
                // Row x holds x+1 pins with x offsets running from x·r/2 down to −x·r/2 in steps
                // of r, so every row is centred on PinSetPos.x; for row 2 the offsets are 0.925, 0
                // and −0.925.
                Vector3 position = new Vector3(
                    (PinSetPos.x + x * (radius * 0.5f)) - (radius * y),
                    PinSetPos.y + 1f,
                    PinSetPos.z + posZ);   // 初期位置を設定！

                position += transform.position;
                pin.transform.position = position;
                pin.transform.localScale = new Vector3(3f, 3f, 3f);

                nAllPinNum += 1;
            }

        }

        // After the loops, x and y both equal the row count and posZ holds the back row's offset;
        // the lines below rely on these leftover values.
        fPosZ_LastColum = PinSetPos.z + posZ;

        //最終列の壁を調整
        float setPos = x * radius + 0.695f;

        // For 4 rows, setPos is 4·0.925 + 0.695 = 4.395.
        gatterlane.GetComponent<gatterSafe>().SetGatterSafePos(setPos);

        PinWallMAX.x = (PinSetPos.x + x * (radius * 0.5f)) + 5f;
        // With x and y both equal to the row count, this reduces to PinSetPos.x − rows·r/2 − 5,
        // mirroring the maximum; 4 rows give ±6.85 around PinSetPos.x.
        PinWallMIN.x = (PinSetPos.x + x * (radius * 0.5f)) - (radius * y) - 5f;

        // The vertical limits become ±5 around this object's y, not around PinSetPos.y.
        PinWallMAX.y = 5f;
        PinWallMIN.y = -5f;

        PinWallMAX.z = PinSetPos.z + posZ + 5f;
        PinWallMIN.z = PinSetPos.z - 5f;

        PinWallMAX += transform.position;
        PinWallMIN += transform.position;

        nNumStandPin = nAllPinNum;
        nNumKnocdownPin = 0;
        bRackKept = false;

        SetNowFramePinNum();

        UIcontroll.SetDrawStrike(false);
        UIcontroll.SetDrawSpare(false);
    }

    private void DeleatePin()
    {
        pinScript[] children = GetComponentsInChildren<pinScript>();
        foreach (var childScript in children)
        {
            Destroy(childScript.gameObject);
        }
    }

    private void CountStandPin()
    {
        // The count is saved before KnockPin changes any flag, so a pin forced down this frame
        // registers as a change.
        nOldStandPin = nNumStandPin;

        KnockPin();

        nNumStandPin = 0;
        nNumKnocdownPin = 0;

        pinScript[] Pinscripts = GetComponentsInChildren<pinScript>();
        foreach (var script in Pinscripts)
        {
            if (script.GetStandFlag())
            {
                nNumStandPin++;
            }
            else
            {
                nNumKnocdownPin++;
                // A fallen pin also enters the timing phase, even if the ball has not yet reached
                // the back row or the gutter.
                bTurnCheck = true;

            }
        }
        SetNowFramePinNum();

    }

    //ピン撤去
    private void RemovePin()
    {
        pinScript[] children = GetComponentsInChildren<pinScript>();
        foreach (var childScript in children)
        {
            if (!childScript.GetStandFlag())
            {
                Destroy(childScript.gameObject);
            }
            else
            {
                childScript.FixedPosition();
            }
        }

        // Marks that clearing the remaining pins counts as a spare; ResetAllFlag then returns
        // detection to waiting for the next roll.
        bRackKept = true;
        ResetAllFlag();
    }

    /// <summary>
    /// ターン終了条件？
    /// 
    /// ・ロール後0ピン検知
    /// ・４秒経過
    /// </summary>
    private void CheckPinMovement()
    {
        // bNextTurn stays true until ResetAllFlag runs, so NextTurn is called once per frame until
        // the rack is relocated.
        if (bNextTurn)
        {
            Ruler.NextTurn();
        }

        // In the first phase, the code waits for the ball to pass the back row or enter the
        // gutter.
        if (!bTurnCheck)
        {
            //最終列を越えたかどうか
            if (ballObj.transform.position.z > fPosZ_LastColum)
            {
                bTurnCheck = true;
                // Times use realtimeSinceStartup, so they are unaffected by Time.timeScale.
                fDetectStart = Time.realtimeSinceStartup;
                fDetectEnd = Time.realtimeSinceStartup;
            }
            else if (CheckBallGatter())
            {
                bTurnCheck = true;
                fDetectStart = Time.realtimeSinceStartup;
                fDetectEnd = Time.realtimeSinceStartup;
            }
        }
        else
        {
            //ピンが倒れているかどうか
            if (nNumStandPin == nOldStandPin)
            {
                fDetectEnd = Time.realtimeSinceStartup;
            }
            else
            {
                fDetectStart = Time.realtimeSinceStartup;
                fDetectEnd = Time.realtimeSinceStartup;
            }

            if (CheckBallGatter())
            {
                // A ball in the gutter shortens the required quiet period to 2 seconds.
                if (fDetectEnd - fDetectStart >= 2)
                {
                    bNextTurn = true;
                }
            }

            if (fDetectEnd - fDetectStart >= TURN_END_TIME)
            {
                bNextTurn = true;
            }
        }
    }

    public int GetCollapsedPins()
    {
        return nNumKnocdownPin;
    }

    public int GetStandPins()
    {
        return nNumStandPin;
    }

    public int NowGamePinNum()
    {
        return nAllPinNum;
    }

    /// <summary>
    /// 次の試行準備
    /// </summary>
    public void RelocatePin()
    {
        // With no pins standing, a fresh rack one row larger is built; otherwise the fallen pins
        // are removed and the standing ones are kept for another roll.
        if (nNumStandPin == 0)
        {
            RespawnPin();
        }
        else
        {
            RemovePin();
        }

    }

    /// <summary>
    /// 全ピンするーとの演出試験
    /// 倒れているかどうかをシーン始めにチェックしているためそれで弾かれる
    /// </summary>
    private void Strike()
    {

        pinScript[] children = GetComponentsInChildren<pinScript>();
        foreach (var childScript in children)
        {
            childScript.transform.rotation = Quaternion.Euler(90.0f, 0.0f, 0.0f);
        }

    }

    private void KnockPin()
    {
        pinScript[] children = GetComponentsInChildren<pinScript>();
        foreach (var childScript in children)
        {
            // Standing pins outside the box are flagged down and spun at 3 rad/s about x, and pins
            // already down get 1 rad/s about x reapplied every frame.
            if (childScript.GetStandFlag())
            {
                if (CheckOverLine(childScript.transform.position))
                {
                    childScript.SetStandPin(false);
                    childScript.GetComponent<Rigidbody>().angularVelocity = new Vector3(3, 0.0f, 0.0f);

                }
            }
            else
            {
                childScript.GetComponent<Rigidbody>().angularVelocity = new Vector3(1, 0.0f, 0.0f);
            }

        }

    }

    private bool CheckOverLine(Vector3 cPos)
    {
        // Returns true when the position lies outside the box on any single axis.
        if (CheckXLine(cPos.x) || CheckYLine(cPos.y) || CheckZLine(cPos.z))
        {
            //「画面外」判定
            return true;
        }

        return false;
    }

    private bool CheckXLine(float x)
    {
        if ((x > PinWallMAX.x) || (x < PinWallMIN.x))
        {
            return true;
        }
        return false;
    }

    private bool CheckYLine(float y)
    {
        if ((y > PinWallMAX.y) || (y < PinWallMIN.y))
        {
            return true;
        }
        return false;
    }

    private bool CheckZLine(float z)
    {
        if ((z > PinWallMAX.z) || (z < PinWallMIN.z))
        {
            return true;
        }

        return false;
    }

    public int GetNowFramePinNum()
    {
        return nFramePinNum;
    }

    private void SetNowFramePinNum()
    {
        nFramePinNum = nAllPinNum - nNumStandPin;
    }

    /// <summary>
    /// Compares the ball's world x with the active children named Left and Right under gatterlane:
    /// being left of Left or right of Right counts as the gutter. With no such children, the method
    /// returns false.
    /// </summary>
    private bool CheckBallGatter()
    {
        float ballX = ballObj.transform.position.x;

        Transform[] children = gatterlane.GetComponentsInChildren<Transform>();

        foreach (var child in children)
        {
            if (child.name == "Left")
            {
                if(child.position.x > ballX)return true;
            }

            if (child.name == "Right")
            {
                if (child.position.x < ballX) return true;
            }

        }


        return false;
    }
}
