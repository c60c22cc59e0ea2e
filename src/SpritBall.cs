/*
 * Splits the selected ball by spawning two extra balls beside it, pushing both with the
 * controller's current force and registering them with the ball controller.
 */
using UnityEngine;

public class SpritBall : MonoBehaviour
{

    //定数
    private const float SPRIT_BALL_SPACE = 1.5f;


    [SerializeField] private BallController ballController;
    private GameObject controllBallObj;
    [SerializeField] private GameObject mainBall;
    [SerializeField] private GameObject BallPrefab;

    void Start()
    {
        controllBallObj = ballController.selectedBallObj;


    }


    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so SetSprit splits whichever ball is selected when it is called.
        controllBallObj = ballController.selectedBallObj;
    }

    public void SetSprit()
    {


        Vector3 direction = ballController.GetForce();

        Vector3 cLoc = controllBallObj.transform.position;

        // cLoc is a copy, so the selected ball does not move; with that ball at x = 2, the new
        // balls are placed at 3.5 and 0.5.
        cLoc.x += SPRIT_BALL_SPACE;

        GameObject ball1 = Instantiate(BallPrefab);
        ball1.transform.position = cLoc;

        cLoc.x -= SPRIT_BALL_SPACE * 2;

        GameObject ball2 = Instantiate(BallPrefab);
        ball2.transform.position = cLoc;

        ball1.GetComponent<Rigidbody>().AddForce(direction);
        ball2.GetComponent<Rigidbody>().AddForce(direction);

        ballController.AddBall(ball1);
        ballController.AddBall(ball2);
    }
}
