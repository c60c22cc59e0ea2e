/*
 * Keeps its GameObject alive across scene loads through DontDestroyOnLoad.
 */
using UnityEngine;

public class ImmortalObject : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        Destroy(gameObject);
    }
}
