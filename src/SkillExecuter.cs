using UnityEngine;

public class SkillExecuter : MonoBehaviour
{
    [SerializeField] private HealthController mpBar;
    [SerializeField] private DeathBlowPlayer skill;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
