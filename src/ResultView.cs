using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The result screen shown when the game ends.
/// </summary>
public class ResultView : MonoBehaviour
{
    [SerializeField] private Text resultText;
    [SerializeField] private Text scoreText;

    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Write(string result, string scoreResult)
    {
        resultText.text = result;
        scoreText.text = scoreResult;
    }
}
