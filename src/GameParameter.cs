/*
 * Holds the shared game state and tuning values that other scripts read and write directly: round
 * and throw counters, per-round results and scores, throw power, drag height scaling, and
 * death-blow credit. Start resets the counters and score. While arrow keys are held, Update nudges
 * the drag height scale and the throw power by a fixed step every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameParameter : MonoBehaviour
{
    public enum UserDefine
    {
        SkillSlot_Max = 3
    }
    public enum BowlingParam
    {
        Default,
        Spare,
        Strike
    };

    public struct BowlingRoundParam
    {
        public int Score;
    };

    // 現在のゲーム中のラウンド数を取得、設定
    public int GameRound = 0;
    /// <summary>
    /// GameRound is reset to this value, and GameRuler treats it as the first round when looking
    /// back for bonuses.
    /// </summary>
    public int GameStartRound = 0;
    // 現在のラウンド数での投球数を取得、設定
    public int throwCount = 0;

    /// <summary>
    /// Throws allowed per round before GameRuler advances. At 1, each throw ends its round.
    /// </summary>
    public int RoundThrowNumber = 1;


    /// <summary>
    /// Keyed by round number. GameRuler writes one result per scored throw and reads the previous
    /// rounds' results for bonuses.
    /// </summary>
    public Dictionary<int, BowlingParam> bowlingParamas = new Dictionary<int, BowlingParam>();

    // 現在のプレイヤーの所持得点を取得
    public Dictionary<int, int> ScoreBoard = new Dictionary<int, int>();

    /// <summary>
    /// GameRuler ends the game once GameRound reaches this value.
    /// </summary>
    public int MaxGameRound = 10;

    public BowlingParam[] bowlingParam = new BowlingParam[10];

    public float PlayerPower = 150.0f;

    public Vector3 UserHelperPower = Vector3.zero;

    public int UserScore = 0;

    public int DeathBlowCredit = 1;

    public int PlayerMagicPoint = 100;

    public int PlayerSetSlotNumber = 0;


    //スクロール時に何％高さが増減するか
    public float HeightScrollPercentage = 0.4f;

    public int BonusHealPoint = 10;


    // Start is called before the first frame update
    void Start()
    {


        InitializeGameParameter();

        InitializeUserSettings();

    }

    // Update is called once per frame
    void Update()
    {
        // Steps are applied per frame while a key is held, so the rate follows frame rate. Ten
        // frames of Up add 0.10.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            AddScrollPercentage();
            Debug.Log(HeightScrollPercentage);

        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            SubScrollPercentage();
            Debug.Log(HeightScrollPercentage);

        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            AddPlayerPower();
            Debug.Log(PlayerPower);

        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            SubPlayerPower();
            Debug.Log(PlayerPower);

        }
    }



    public void InitializeGameParameter()
    {
        throwCount = 0;
        UserScore = 0;
        GameRound = GameStartRound;
    }

    public void InitializeUserSettings()
    {

    }

    // スクロール時にどのくらい変化させるか
    public void SetHeightScrollPercentage(float addValue)
    {
        // The result is clamped to 0 to 1. From 0.995, adding 0.01 gives 1.005, which is clamped
        // to 1.0.
        HeightScrollPercentage += addValue;

        //100%を超えた時は100で止まる
        if (HeightScrollPercentage > 1.0f)
        {
            HeightScrollPercentage = 1.0f;
        }

        //0%を下回ったら0で止まる
        if (HeightScrollPercentage < 0.0f)
        {
            HeightScrollPercentage = 0.0f;
        }
    }

    public void AddScore(int value)
    {
        UserScore += value;
    }

    public void AddPlayerPower()
    {
        PlayerPower += 1;
    }

    public void SubPlayerPower()
    {
        PlayerPower -= 1;
    }

    public void AddScrollPercentage()
    {
        SetHeightScrollPercentage(0.01f);
    }

    public void SubScrollPercentage()
    {
        SetHeightScrollPercentage(-0.01f);
    }
}
