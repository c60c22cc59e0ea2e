using UnityEngine;

public class RapidFireBall : MonoBehaviour
{
    [SerializeField] private BallController ballController;
    [SerializeField] private GameObject BallPrefab;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetRapidFire()
    {

        //ボールを初期位置にリスポーン
        GameObject additionalBall = Instantiate(BallPrefab);
        // The new ball becomes the controlled ball before RocateInit, so it is that new ball which
        // is moved to the start.
        ballController.SetControllBallObj(additionalBall);
        ballController.RocateInit();
        
        //複数ボール管理スクリプトに追加
        ballController.AddBall(additionalBall);

    }
}
