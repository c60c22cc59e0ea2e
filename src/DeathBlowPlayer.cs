/*
 * Starts hidden. Play subtracts consumptionPoint from the health slider by passing a negated value
 * to AddHealth, then shows the object. Stop hides it again.
 */
using UnityEngine;

public class DeathBlowPlayer : MonoBehaviour
{
    string imagePath;

    [SerializeField]
    HealthController hpBar;
    [SerializeField]
    int consumptionPoint = 0;


    // Start is called before the first frame update
    void Start()
    {
        this.gameObject.SetActive(false);
    }

    public void Play()
    {
        hpBar.AddHealth(-consumptionPoint);
        this.gameObject.SetActive(true);
        Debug.Log("必殺技発動");
    }
    public void Stop()
    {
        this.gameObject.SetActive(false);
    }
}
