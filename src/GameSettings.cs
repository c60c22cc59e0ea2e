/*
 * Loads the "rule" scene on Awake; the other callbacks do nothing.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour
{

    void Awake()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("rule");
    }

    void OnDestroy()
    {

    }


    void Start()
    {

    }
    void Update()
    {

    }
}
