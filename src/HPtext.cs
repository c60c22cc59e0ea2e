/*
 * Shows the health slider value as "MP:" plus the value cast to int, set in Start and refreshed
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPtext : MonoBehaviour
{
    [SerializeField]
    private HealthController health;
    private Text myText;
    private Button button;

    void Start()
    {
        myText = GetComponent<Text>();
        myText.text = "MP:" + (int)health.GetHPValue();
    }

    void Update()
    {
        myText.text = "MP:" + (int)health.GetHPValue();
    }

    void test()
    {
    }
}
