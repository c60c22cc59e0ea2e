/*
 * Keeps one object alive across scene loads that, at Start, numbers the inspector-assigned skill
 * objects and stores them in skillDatabase under keys 0, 1, 2 and so on, in array order. A second
 * numbered dictionary holds skills owned by the user and is filled the same way by
 * RegistryUserDatabase.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillDatabase : MonoBehaviour
{

    /// <summary>
    /// SkillDatabaseは次のシーンへデータを渡確率デーうの保持を行う
    /// Start時にScriptableSkillファイルにアクセスをしてスキルのデータを初期化
    /// </summary>

    //ここにデータを用意する
    [SerializeField] private GameObject[] skills;  //仮のスキルファイル置き場

    //数字を記したスキル群と数字を記した所有スキル群
    private Dictionary<int, GameObject> skillDatabase = new Dictionary<int, GameObject>();
    private int registryNumber = 0;

    //ユーザが所有するスキル群
    private Dictionary<int, GameObject> userSkillDatabase = new Dictionary<int, GameObject>();
    private int userSkillNumber = 0;

    public enum SkillDataList
    {
        Giant,
        Split,
        Continuity,
        Homing,
        Heal,
        BigPin

    };

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < skills.Length; ++i)
        {
            Registry(skills[i]);
        }
    }

    private void OnDestroy()
    {
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Registry(GameObject skill)
    {
        // Keys come from a running counter, so registering the same object twice gives it two
        // keys; three skills end up at keys 0, 1 and 2.
        skillDatabase[registryNumber] = skill;
        ++registryNumber;
    }

    private void RegistryUserDatabase(GameObject skill)
    {
        userSkillDatabase[userSkillNumber] = skill;
        ++userSkillNumber;
    }

    private void LoadFromCloudUserData()
    {
    }

    #region Accessor Method

    private GameObject[] GetAllSkills()
    {
        return skills;
    }

    #endregion
}
