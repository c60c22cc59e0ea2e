/*
 * Shows a stage banner with the round number and the standing pin count, then hides itself after
 * about three seconds, or at once when the rounds are used up. Update runs only while the object
 * is active, so each Open starts one timed showing. InputManager can also close the banner through
 * the callback registered in Start.
 */
using UnityEngine;
using UnityEngine.UI;


public class UserInfomationViewer : MonoBehaviour
{
    [SerializeField] InputManager inputManager;
    [SerializeField] private GameParameter gameParameter;
    [SerializeField] private pinSpawner pinSpawner;
    [SerializeField] private Text mainColumn;
    [SerializeField] private Text mainArticle;

    //ウィジェットを表示させる時間
    private const int showTime = 3;

    private float currentTime = 0.0f;

    // Start is called before the first frame update
    void Start()
    {
        // The callback is registered before the object deactivates itself.
        inputManager.SetExecInputInfomationWidget(Close);
        
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!WriteColumn())
        {
            Switch();
            currentTime = 0.0f;
            return;
        }

        currentTime += Time.deltaTime;

        // Update runs only while the object is active, so Switch here hides the banner; the
        // elapsed time must exceed 3 seconds, not merely equal it.
        if (currentTime > showTime)
        {
            Switch();
            currentTime = 0.0f;
            
        }
    }

    /// <summary>
    /// 戻り値が偽ならウィジェットを表示しない
    /// </summary>
    /// <returns></returns>
    private bool WriteColumn()
    {
        //最終を迎えたらウィジェットを表示しないで次の画面に行くためのボタンを表示する
        if (gameParameter.GameRound >= gameParameter.MaxGameRound)
        {
            return false;
        }

        mainColumn.text = "Stage " + (gameParameter.GameRound+1);
        mainArticle.text = pinSpawner.GetStandPins() + "ピン";

        return true;

    }

    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);

    }

    public void Switch()
    {
        this.gameObject.SetActive(!this.gameObject.activeSelf);
    }
    
}
