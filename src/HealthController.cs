using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the MP slider and refuses any decrease larger than what is left.
/// </summary>
public class HealthController : MonoBehaviour
{
    [SerializeField] private Slider hpBar;
    // Start is called before the first frame update
    void Start()
    {
        // Starts full at 100 and overwrites any value from the inspector.
        hpBar.maxValue = 100;
        hpBar.value = 100;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetMaxHP(int maxHealth)
    {
        hpBar.maxValue = maxHealth;
    }

    // 引数の値が-なら、減らしている。
    public bool AddHealth(int value)
    {

        // HPが足りず、減らしきれない場合falseを返す
        if (hpBar.value < -value)
        {
            return false;
        }

        hpBar.value += value;
        return true;
    }
    public float GetHPValue()
    {
        return hpBar.value;
    }
}
