/*
 * Wires the HUD buttons to the option widget, the ball controller's deathblow and a gutter-lane
 * toggle. Each frame it redraws the strike and spare images, round, combo and score from
 * gameParameter and from values pushed in through SetCombo, SetDrawStrike and SetDrawSpare.
 * ShowResult opens the result view before writing to it.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    [SerializeField] private ResultView resultView;

    [SerializeField] private Button menuOpenButton;
    [SerializeField] private Button activeDeathblowButton;
    [SerializeField] private Button gatterOnOffButton;
    [SerializeField] private Button helperButton;
    [SerializeField] private Button showScoreBoardButton;
    [SerializeField] private Image strike;
    [SerializeField] private Image spare;
    [SerializeField] private Text roundView;
    [SerializeField] private Text combo;
    [SerializeField] private bool bstrike = false;
    [SerializeField] private bool bspare = false;
    [SerializeField] private bool gatterOnOff = false;
    [SerializeField] private bool helperOnOff = false;
    private int ncombo;
    [SerializeField] private Text score;

    [SerializeField] private GameParameter gameParameter;

    [SerializeField] private OptionController optionController;
    [SerializeField] private BallController ballController;
    [SerializeField] private GameObject gatterLane;
    // Start is called before the first frame update
    void Start()
    {
        menuOpenButton.onClick.AddListener(optionController.ShowWidget);
        activeDeathblowButton.onClick.AddListener(ballController.ActiveDeathBlow);

        showScoreBoardButton.onClick.AddListener(optionController.ShowWidget);

        helperButton.onClick.AddListener(optionController.ShowWidget);

        gatterOnOffButton.onClick.AddListener(ControlGatterLane);

        // This flip and the one inside ControlGatterLane cancel out, so the lane starts in the
        // state set in the inspector: false becomes true, then false again, and the lane is
        // hidden.
        gatterOnOff = !gatterOnOff;

        ControlGatterLane();

    }

    // Update is called once per frame
    void Update()
    {
        strike.gameObject.SetActive(bstrike);
        spare.gameObject.SetActive(bspare);

        // GameRound is shown one-based, so round 0 reads "Round1".
        roundView.text = "Round" + (gameParameter.GameRound+1);

        // A combo of zero or less clears the text.
        if (ncombo > 0)
        {
            combo.text = ncombo + " Combo";
        }
        else
        {
            combo.text = "";
        }

        score.text = "UserScore : " + gameParameter.UserScore;

    }

    void ControlGatterLane()
    {
        // Each click inverts the stored state and then shows or hides the lane to match it.
        gatterOnOff = !gatterOnOff;

        gatterLane.SetActive(gatterOnOff);

    }

    public void SetCombo(int nCom)
    {
        ncombo = nCom;
    }

    public void SetDrawStrike(bool b)
    {
        bstrike = b;
    }

    public void SetDrawSpare(bool b)
    {
        bspare = b;
    }

    public void ShowResult(string result, string scoreResult)
    {
        resultView.Open();
        resultView.Write(result, scoreResult);
    }
}
