using UnityEngine;

//スキルを実行する
//このクラス一つ
//スキルクラスは複数存在する
public class SkillExecuter : MonoBehaviour {

    //HP
    [SerializeField]
    private HealthController mpBar;
    //必殺技を実行するクラスのオブジェクト
    [SerializeField]
    DeathBlowPlayer skill;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        
    }
}
