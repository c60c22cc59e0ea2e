using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the "Title" scene when the button is clicked.
/// </summary>
public class GameStartButton : MonoBehaviour
{
    [SerializeField] private Button gameStartButton;

    // Start is called before the first frame update
    void Start()
    {
        gameStartButton.onClick.AddListener(ChangeScene);
    }

    public void ChangeScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
    }
}
