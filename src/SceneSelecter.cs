/*
 * Hooks two buttons at Start so one loads the scene named "Game" and the other the scene named
 * "rule"; both handlers are public and can also be called directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneSelecter : MonoBehaviour
{
    [SerializeField] private Button toGameScene;
    [SerializeField] private Button toDesciptor;

    // Start is called before the first frame update
    void Start()
    {
        toGameScene.onClick.AddListener(ToGameScene);
        toDesciptor.onClick.AddListener(ToDescriptor);
    }

    public void ToGameScene()
    {
        SceneManager.LoadScene("Game");

    }

    public void ToDescriptor()
    {
        SceneManager.LoadScene("rule");

    }
}
