/*
 * Drives the player's ball from pointer input. InputManager callbacks reset the ball on
 * press-down, drag it across the launch plane while held, and throw it on release with the flick
 * direction scaled by GameParameter.PlayerPower. Update separately turns vertical mouse motion
 * into a forward throw strength, which replaces the flick's z component off mobile. The canthrow
 * flag gates every input path: it goes false once the ball's forward speed reaches the re-throw
 * speed, and only CanThrowOn sets it back. A list of ball objects lets ClearBallList destroy extra
 * balls and reset the main one between turns.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallController : MonoBehaviour
{
    /// <summary>
    /// Used twice: Update locks input once velocity.z reaches this value, and ThrowBall fires
    /// skills only when force.z is at least this value.
    /// </summary>
    private const float CAN_RE_THROW_SPEED = 15.0f;
    private const float ballZValue = -9.0f;
    public const float DEFAULT_BALL_MASS = 10.0f;

    private Vector3 BALL_START_POSITION = new Vector3(0.0f, 5.0f, ballZValue);

    [SerializeField]
    public GameObject selectedBallObj;

    private Rigidbody ballRigidBody;
    private Transform ballTransform;
    private DeathBlowPlayer deathBlow;

    [SerializeField]
    private InputManager inputManager;
    [SerializeField]
    private GameParameter gameParameter;
    [SerializeField]
    private SpritBall spritBall;

    [SerializeField]
    private RapidFireBall rapidFireBall;

    [SerializeField]
    private bool throwflag = false;

    [SerializeField]
    private bool canthrow = true;

    private Vector3 prevMousePosition;

    private List<GameObject> ballObjList = new List<GameObject>();

    public delegate void SkillMethod();

    [SerializeField] private SkillManager skillManager;

    /// <summary>
    /// One slot per skill, indexed 0 to 2 to match the SkillManager flags. An nNum outside that
    /// range in SetSkillMethod throws IndexOutOfRangeException.
    /// </summary>
    private SkillMethod[] skillMethod = new SkillMethod[3];

    private Vector3 Force;
    private float z_pow = 0;
    private float throw_z_pow = 0;

    private float mouse_move_y = 0;
    public Vector3 GetForce()
    {
        return Force;
    }
    public void SetSkillMethod(SkillMethod method,int nNum)
    {
        skillMethod[nNum] = method;
    }

    public void SetControllBallObj(GameObject obj)
    {
        selectedBallObj = obj;
        // Switching balls re-caches all three components so later resets and throws act on the new
        // object.
        ballRigidBody = selectedBallObj.GetComponent<Rigidbody>();
        ballTransform = selectedBallObj.GetComponent<Transform>();
        deathBlow = selectedBallObj.GetComponentInChildren<DeathBlowPlayer>(true);

    }
    // Start is called before the first frame update
    void Start()
    {
        // The inspector-assigned ball becomes the first list entry. The `true` argument lets the
        // death-blow child be found even while it is inactive.
        AddBall(selectedBallObj);
        ballRigidBody = selectedBallObj.GetComponent<Rigidbody>();
        ballTransform = selectedBallObj.GetComponent<Transform>();
        deathBlow = selectedBallObj.GetComponentInChildren<DeathBlowPlayer>(true);

        // Hooks the three input phases: down resets the ball, held press drags it and release
        // throws it.
        inputManager.SetExecInputPressMethod(ExecuteSetBallPosition);
        inputManager.SetExecInputDownMethod(ExecuteBallInitialize);
        inputManager.SetExecInputReleaseMethod(ExecuteThrowBall);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {

            z_pow = 0;
            ballRigidBody.ResetInertiaTensor();

        }

        if (Input.GetMouseButton(0))
        {


            // Each frame's vertical mouse delta is scaled by 10000, so a delta of 2.0 gives 20000.
            // z_pow jumps up to any larger value. Otherwise it falls by 1500 per frame: 20000
            // becomes 18500, then 17000, and so on. Values from 0 up to 13000 snap to 0, so small
            // motions add no forward push.
            mouse_move_y = Input.GetAxis("Mouse Y") * 10000f;

            if (z_pow < mouse_move_y)
            {
                z_pow = mouse_move_y;
            }
            if (z_pow > mouse_move_y)
            {
                mouse_move_y = z_pow - 1500;
                z_pow = mouse_move_y;
            }

            if (0 <= z_pow && z_pow < 13000)
            {
                z_pow = 0;
            }

            // Copied while the button is held so the throw on release uses the last held strength.
            throw_z_pow = z_pow;
        }
        if (canthrow)
        {
            if (ballRigidBody.velocity.z >= CAN_RE_THROW_SPEED)
            {
                canthrow = false;
            }
        }
    }

    private void ExecuteBallInitialize()
    {
        if (canthrow == false)
        {
            return;
        }

        RocateInit();
        Debug.Log("ボール初期化");

    }

    public void RocateInit()
    {
        // Transform and rigidbody are both set, and both velocities are zeroed, so the ball
        // restarts at rest in the same frame.
        ballTransform.position = BALL_START_POSITION;
        ballTransform.rotation = Quaternion.identity;

        ballRigidBody.position = BALL_START_POSITION;
        ballRigidBody.rotation = Quaternion.identity;
        ballRigidBody.velocity = Vector3.zero;
        ballRigidBody.angularVelocity = Vector3.zero;
    }

    private void ExecuteSetBallPosition()
    {
        if (canthrow == false)
        {
            return;
        }


        if (throwflag == false)
        {
            // The first held frame of a throw anchors the pointer, measured from screen centre, so
            // the drag offset starts at zero.
            prevMousePosition = Input.mousePosition;
            prevMousePosition.x -= Screen.width * 0.5f;
            prevMousePosition.y -= Screen.height * 0.5f;

            throwflag = true;
        }
        Vector3 position = Input.mousePosition;
        position.x -= Screen.width * 0.5f;
        position.y -= Screen.height * 0.5f;
        position -= prevMousePosition;
        // Example: dragging 100 px right and 50 px up with HeightScrollPercentage 0.4 gives x =
        // 1.0 and y = 0.5 * 0.4 + 0.7 = 0.9.
        position *= 0.01f;
        position.y *= gameParameter.HeightScrollPercentage;
        position.y += 0.7f;

        SetThrowPosition(position);
    }

    private void ExecuteThrowBall()
    {
        if (canthrow == false)
        {
            return;
        }

        var force = inputManager.GetFlickDirection();
        force *= gameParameter.PlayerPower;

        ThrowBall(force);
        throwflag = false;
    }

    public void SetThrowPosition(Vector3 throwPosition)
    {
        if (canthrow == false)
        {
            return;
        }

        // Depth is pinned to the launch line, so dragging only moves the ball in x and y.
        throwPosition.z = ballZValue;
        ballTransform.position = throwPosition;
    }

    private void ThrowBall(Vector3 force)
    {
        if (!Application.isMobilePlatform)
        {
            // Off mobile, forward strength comes from the mouse-motion value that Update tracks,
            // not from the flick.
            force.z = throw_z_pow;
        }
        ballRigidBody.AddForce(force);
        // Kept for GetForce after the throw.
        Force = force;
        if(CAN_RE_THROW_SPEED <= force.z)
        {
            // Any of the three skills can fire in the same throw, each only if a method is
            // registered and SkillManager reports its flag on.
            if ( skillMethod[0]!=null && skillManager.GetSkillFrag(0))
            {
                skillMethod[0]();
                Debug.Log("skill 1");
            }
            if ( skillMethod[1] != null && skillManager.GetSkillFrag(1))
            {
                skillMethod[1]();
                Debug.Log("skill 2");
            }
            if( skillMethod[2] != null &&  skillManager.GetSkillFrag(2))
            {
                skillMethod[2]();
                Debug.Log("skill 3");
            }
        }
    }

    // 必殺技を使う
    public void ActiveDeathBlow()
    {
        // The credit is taken only when the shot plays.
        if (gameParameter.DeathBlowCredit >= 1)
        {
            deathBlow.Play();
            gameParameter.DeathBlowCredit -= 1;
        }
    }
    public void CanThrowOn()
    {
        canthrow = true;
    }
    public void AddBall(GameObject ball)
    {
        ballObjList.Add(ball);
    }
    public void ClearBallList()
    {
        foreach (GameObject ball in ballObjList)
        {
            // The main ball is kept: its named effect children are hidden, its mass is reset and
            // its death-blow object is hidden. Every other ball in the list is destroyed.
            if (ball.name == "MainBall")
            {
                DeathBlowPlayer balldeathBlow = ball.GetComponentInChildren<DeathBlowPlayer>(true);
                var deathBlowChildren = balldeathBlow.GetComponentsInChildren<Transform>(true);
                foreach (var child in deathBlowChildren)
                {
                    if (child.name == "bachibachi" || child.name == "Spred" || child.name == "WildFire")
                    {
                        child.gameObject.SetActive(false);
                    }

                }
                ball.GetComponent<Rigidbody>().mass = DEFAULT_BALL_MASS;
                balldeathBlow.gameObject.SetActive(false);
            }
            else
            {
                Destroy(ball);
            }

        }
        ballObjList.Clear();
        // The list ends up holding only the current controlled ball, so callers set that ball
        // first.
        ballObjList.Add(selectedBallObj);
    }
    public List<GameObject> GetBallList()
    {
        // Returns the live list, so changes by callers affect this controller.
        return ballObjList;
    }
}
