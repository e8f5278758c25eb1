/*
 * Holds an Inspector-set array of skill objects and, in Start, copies them into a dictionary keyed
 * by array position, counting up from 0. Awake marks the object to survive scene loads, so this
 * instance and its registry persist from scene to scene. A second dictionary, with its own
 * counter, is filled only through RegistryUserDatabase.
 */
using UnityEngine;
using System.Collections.Generic;
//使ったスキルを記録する
//このクラス一つ
//スキルクラスは複数存在する
public class SkillDatabase : MonoBehaviour {

    //スキルの生成
    [SerializeField]
    private GameObject[] skills;
    //設定されたスキルに登録する番号
    private int registryNumber;
    //ユーザが指定したスキルに登録する番号
    private int userSkillNumber;

    public enum SkillDataList
    {
        Giant,
        Split,
        Continuity,
        Homing,
        Heal,
        BigPin,
    }

    //スキルを記録する変数
    Dictionary<int, GameObject> skillDatabase = new Dictionary<int, GameObject>();
    Dictionary<int, GameObject> userSkillDatabase = new Dictionary<int, GameObject>();

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
    void OnDestroy()
    {
        Destroy(this.gameObject);
    }

    void Start()
    {
        //スキル数指定してFor文
        for (int count = 0; count < skills.Length; count++)
        {
            //スキルを登録
            Registry(skills[count]);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
    //スキルの登録
    void Registry(GameObject skill)
    {
        //番号を指定してスキルを登録
        skillDatabase[registryNumber] = skill;
        // Keys follow array order, so skills[2] is stored under key 2.
        registryNumber++;
    }
    //ユーザーが指定したスキルの登録
    void RegistryUserDatabase(GameObject skill)
    {
        //番号を指定してスキルを登録
        userSkillDatabase[userSkillNumber] = skill;
        userSkillNumber++;
    }
    void LoadFromCloudUserData()
    {

    }
    //すべてのスキルを取得
    GameObject[] GetAllSkills()
    {
        return skills;
    }
}
