/*
 * Runs turn and round flow for the bowling game. After each throw, NextTurn scores the collapsed
 * pins and advances the throw count. It then either starts a new round, which respawns pins, or
 * calls RelocatePin, and finally resets the ball. Scoring records the round's result in
 * GameParameter.bowlingParamas and adds strike and spare bonuses based on earlier rounds' entries.
 * Once the round count reaches MaxGameRound, the per-round board and total are shown and the pin
 * spawner is hidden.
 */
using UnityEngine;

public class GameRuler : MonoBehaviour
{
    [SerializeField]
    private GameParameter gameParameter;

    [SerializeField]
    private GameObject ballObj;

    private Vector3 BallRepopPos;

    [SerializeField]
    private BallController ballController;

    [SerializeField]
    MissionObserver missionObserver;

    [SerializeField]
    UserInfomationViewer userInfomationViewer;
    [SerializeField]
    private pinSpawner spawner;

    [SerializeField]
    private UIController uicontroll;

    [SerializeField]
    private SkillManager skillManager;

    [SerializeField] private HealthController hpBar;

    private const int HEAL_MP_VALUE = 10;

    // Start is called before the first frame update
    void Start()
    {
        // The ball's scene position at start becomes the respawn point for every later turn.
        BallRepopPos = ballObj.transform.position;
    }

    // Update is called once per frame
    void Update()
    {

    }

    // スコアの計算
    public void CalculateUserScore(int pins)
    {
        if(spawner.GetStandPins() == 0)
        {
            if(gameParameter.throwCount == 0)
            {
                // No pins standing on the round's first throw counts as a strike and restores
                // HEAL_MP_VALUE to the health slider. On a later throw it counts as a spare.
                gameParameter.bowlingParamas[gameParameter.GameRound] = GameParameter.BowlingParam.Strike;
                uicontroll.SetDrawStrike(true);
                Debug.Log("ストライク");
                hpBar.AddHealth(HEAL_MP_VALUE);
            }
            else{
                gameParameter.bowlingParamas[gameParameter.GameRound] = GameParameter.BowlingParam.Spare;
                uicontroll.SetDrawSpare(true);
                Debug.Log("スペア");
            }
        }
        else
        {
            gameParameter.bowlingParamas[gameParameter.GameRound] = GameParameter.BowlingParam.Default;

        }
        if(gameParameter.GameStartRound != gameParameter.GameRound)
        {
            // Bonuses double the pins after a strike. They triple them on a first throw after two
            // strikes: 7 pins add 21. A spare doubles only first-throw pins. The GameStartRound
            // checks keep lookups inside rounds already recorded.
            if(gameParameter.bowlingParamas[gameParameter.GameRound - 1] == GameParameter.BowlingParam.Strike)
            {
                Debug.Log("ストライク時の得点計算");
                 if(gameParameter.GameStartRound != gameParameter.GameRound - 1)
                {
                    if(gameParameter.bowlingParamas[gameParameter.GameRound - 2] == GameParameter.BowlingParam.Strike)
                    {
                        if(gameParameter.throwCount == 0)
                        {
                            gameParameter.AddScore(pins);
                        }
                    }
                }
                gameParameter.AddScore(pins);
            }
           if(gameParameter.bowlingParamas[gameParameter.GameRound - 1] == GameParameter.BowlingParam.Spare)
            {
                Debug.Log("スペア時の得点計算");
                if(gameParameter.throwCount == 0)
                {
                    gameParameter.AddScore(pins);
                }
            }
        }
        gameParameter.AddScore(pins);




        // Overwritten by each throw, so the board holds the last scored throw's pins for the
        // round.
        gameParameter.ScoreBoard[gameParameter.GameRound] = pins;
    }

    private void InitializeTurn()
    {
        gameParameter.throwCount = 0;
    }

    private void InitializeRound()
    {
        gameParameter.GameRound = 0;
    }



    // Turn制御
    public void NextTurn()
    {
        CalculateUserScore(spawner.GetCollapsedPins());
        gameParameter.throwCount++;
        //１ターンの投球数/指定した投球数に達したら
        if(gameParameter.throwCount >= gameParameter.RoundThrowNumber || gameParameter.bowlingParamas[gameParameter.GameRound]==GameParameter.BowlingParam.Strike){
            NextRound();
        }
        else
        {
            spawner.RelocatePin();
        }

        // Order matters here. SetControllBallObj must precede ClearBallList, which refills the
        // list with the selected ball.
        RepopBall();
        ballController.SetControllBallObj(ballObj);
        ballController.ClearBallList();

    }

    // ラウンド制御
    private void NextRound()
    {
        InitializeTurn();
        gameParameter.GameRound++;
        spawner.RespawnPin();

        if(gameParameter.GameRound >= gameParameter.MaxGameRound)
        {
            Debug.Log("ゲーム終了");
            // Reads ScoreBoard keys 0 to 9, so each must have been written or the dictionary
            // indexer throws.
            uicontroll.ShowResult("Round1  : " + gameParameter.ScoreBoard[0] +
                                  "\nRound2  : " + gameParameter.ScoreBoard[1] +
                                  "\nRound3  : " + gameParameter.ScoreBoard[2] +
                                  "\nRound4  : " + gameParameter.ScoreBoard[3] +
                                  "\nRound5  : " + gameParameter.ScoreBoard[4] +
                                  "\nRound6  : " + gameParameter.ScoreBoard[5] +
                                  "\nRound7  : " + gameParameter.ScoreBoard[6] +
                                  "\nRound8  : " + gameParameter.ScoreBoard[7] +
                                  "\nRound9  : " + gameParameter.ScoreBoard[8] +
                                  "\nRound10 : " + gameParameter.ScoreBoard[9],
                                  "AllScore : " + gameParameter.UserScore);

            spawner.gameObject.SetActive(false);
        }

        // Runs after every round, including the last: the info viewer opens and skill flags are
        // cleared.
        userInfomationViewer.Open();
        skillManager.SkillFragOff();
    }



    private void RepopBall()
    {
        ballObj.transform.position = BallRepopPos;
        ballObj.transform.rotation = Quaternion.identity;

        Rigidbody ballRigidBody = ballObj.GetComponent<Rigidbody>();
        ballRigidBody.angularVelocity = Vector3.zero;
        ballRigidBody.velocity = Vector3.zero;

        // Re-enables input that BallController locked once the thrown ball reached the re-throw
        // speed.
        ballController.CanThrowOn();


    }
}
