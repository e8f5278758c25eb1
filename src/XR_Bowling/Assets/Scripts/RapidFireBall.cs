using UnityEngine;

/// <summary>
/// Each call spawns an extra ball from the prefab.
/// </summary>
public class RapidFireBall : MonoBehaviour {

    //球を投げることが出来るクラスのオブジェクト
    [SerializeField]
    BallController ballController;
    //ボールのプレハブ
    [SerializeField]
    GameObject BallPrefab;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    //プレイヤーが連射できるように今使ってるボールのモデルを変更し投擲
    public void SetRapidFire()
    {
        //プレハブからオブジェクトを生成
        GameObject instance = Instantiate(BallPrefab);
        // Balls from earlier calls are not destroyed here.
        ballController.SetControllBallObj(instance);
        //ボールの位置を初期地点に
        ballController.RocateInit();
        //アイテムで生成したボールを登録
        ballController.AddBall(instance);
    }
}
