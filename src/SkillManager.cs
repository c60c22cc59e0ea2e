/*
 * Keeps one on/off flag per skill slot and uses those flags to link the slot buttons, the ball
 * controller and each ball's effect objects. Start hands the giant, split and rapid-fire actions
 * to the controller's slots 0 to 2, and hands the paid activation handlers to SkillViewer. A slot
 * press charges MP and sets its flag. Update then copies the flags onto every ball each frame, and
 * SkillFragOff clears them all.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillManager : MonoBehaviour
{
    private const float GIANT_BALL_MASS = 20.0f;//巨大球の重量指定

    /// <summary>
    /// Indices 0, 1 and 2 are the giant, split and rapid-fire skills, matching the method slots
    /// registered in Start. SkillViewer shows these costs.
    /// </summary>
    private int[] SKILL_COST = new int[] { 15, 20, 30 };
    //スキルの消費MPを設定


    [SerializeField] bool[] SkillOn = new bool[3];

    [SerializeField] private GameObject mainBall;
    [SerializeField] private BallController controller;
    [SerializeField] private SpritBall sprit;
    [SerializeField] private RapidFireBall rapidFire;
    [SerializeField] private GiantBall giant;
    [SerializeField] private GameObject cutin1;
    [SerializeField] private GameObject cutin2;
    [SerializeField] private GameObject cutin3;
    [SerializeField] private SkillViewer skillViewer;
    [SerializeField] private HealthController hpBar;

    public bool GetSkillFrag(int nNo)
    {
        return SkillOn[nNo];
    }

    // Start is called before the first frame update
    void Start()
    {
        SkillOn[0] = false;
        SkillOn[1] = false;
        SkillOn[2] = false;

        // These slot numbers must match the SKILL_COST indices and the viewer slots registered
        // below, because all three are looked up by the same index.
        controller.SetSkillMethod(giant.SetGiant, 0);//投球の一時データに処理を上書き
        controller.SetSkillMethod(sprit.SetSprit, 1);
        controller.SetSkillMethod(rapidFire.SetRapidFire, 2);

        //各スロットにボタンを押されたときのメソッドを登録
        skillViewer.RegistrySlotCallbackMethod(SkillFragOn1, 0);
        skillViewer.RegistrySlotCallbackMethod(SkillFragOn2, 1);
        skillViewer.RegistrySlotCallbackMethod(SkillFragOn3, 2);

    }

    // Update is called once per frame
    void Update()
    {
        //ターン条件はBallController->BallOpration->投球(左クリック)
        List<GameObject> balls = controller.GetBallList();

        foreach (GameObject ball in balls)
        {
            // The search includes inactive objects, and the resulting Transform list holds the
            // DeathBlowPlayer object itself as well as its named effect children.
            Transform[] skills = ball.GetComponentInChildren<DeathBlowPlayer>(true).GetComponentsInChildren<Transform>(true);
            foreach(var skill in skills)
            {
                //スキルの発動を制御する部分

                if (skill.name == "bachibachi")
                {
                    skill.gameObject.SetActive(SkillOn[0]);

                    // Mass follows the giant flag on every frame: 20 while the flag is on, the
                    // controller's default otherwise.
                    ball.GetComponent<Rigidbody>().mass = SkillOn[0] ? GIANT_BALL_MASS : BallController.DEFAULT_BALL_MASS;

                }
                if (skill.name == "Spred")
                {
                    skill.gameObject.SetActive(SkillOn[1]);

                }
                if (skill.name == "WildFire")
                {
                    skill.gameObject.SetActive(SkillOn[2]);

                }

            }

            //ブラックアウトの有効無効化
            ball.GetComponentInChildren<DeathBlowPlayer>(true).gameObject.SetActive(SkillOn[0] || SkillOn[1] || SkillOn[2]);

        }

    }

    /// <summary>
    /// These toggles flip the flag without charging MP, unlike the slot handlers below.
    /// </summary>
    public void SwitchSkillFrag1()
    {
        //ビット反転
        SkillOn[0] = !SkillOn[0];

    }

    public void SwitchSkillFrag2()
    {
        //ビット反転
        SkillOn[1] = !SkillOn[1];

    }

    public void SwitchSkillFrag3()
    {
        //ビット反転
        SkillOn[2] = !SkillOn[2];

    }

    public void SkillFragOff()
    {
        //全スロットのFragの解除
        Debug.Log("スキルオフ");
        SkillOn[0] = false;
        SkillOn[1] = false;
        SkillOn[2] = false;
    }

    void SkillFragOn1()
    {
        if (!SkillOn[0])
        {
            // A slot that is already on is not charged again. Otherwise the flag takes whatever
            // AddHealth returns for the negative cost, for example -15 for slot 0. The cut-in
            // opens whether or not the flag was set.
            SkillOn[0] = hpBar.AddHealth(-SKILL_COST[0]);
        }
        cutin1.SetActive(true);
    }

    void SkillFragOn2()
    {
        if (!SkillOn[1]) { 
            SkillOn[1] = hpBar.AddHealth(-SKILL_COST[1]);
        }

        cutin2.SetActive(true);
    }

    void SkillFragOn3()
    {
        if (!SkillOn[2])
        {
            SkillOn[2] = hpBar.AddHealth(-SKILL_COST[2]);
        }
        cutin3.SetActive(true);
    }

    /// <summary>
    /// The id must be 0, 1 or 2, the range of SKILL_COST.
    /// </summary>
    public int GetSkillCost(int id)
    {
        return SKILL_COST[id];
    }

}
