/*
 * Tracks whether one pin still stands. Start records the spawn position and marks the pin
 * standing. Each frame while it stands, Update measures the tilt of its up axis and clears the
 * flag once the tilt exceeds 10 degrees; for example, 12 degrees counts as down and 9 as standing.
 * After Start, only SetStandPin can set the flag again, and pinSpawner uses it to force pins down.
 * FixedPosition stands the pin upright at its recorded spot with motion stopped. Any collision
 * with an object other than the one named Lane_comp shows the effect object.
 */
using UnityEngine;

public class pinScript : MonoBehaviour
{
	//定数
	readonly float PIN_LYING_DEGREE =10f;
    //ピンが立っているかどうか
    [SerializeField]
	bool bStand;
    //ピンがボールに倒された場合に表示するエフェクトのプレハブ
    [SerializeField]
    GameObject effect;
    //ピンの今あるべき座標
    Vector3 fixPos;
    //ピンの今あるべき回転
    Vector3 fixRotVel;
    //ピンの傾いてる角度
    [SerializeField]
	float fAngle;
    //ピンの物理的な情報
	Rigidbody rigidbody;
    // Use this for initialization
    void Start () 
	{
        //ピンの物理的な情報を取得
        rigidbody = this.GetComponent<Rigidbody>();
		bStand = true;
        fixPos = this.transform.position;
        fixRotVel= Vector3.zero;
        //エフェクトを非表示に設定
        effect.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
	    //ピンが立っていたら
		if(bStand)
        {  
            //ピンが立っているかどうかを判定
            bStand = !checkStand();
        }
	}

    //ピンが倒れているか判定するメソッド
	bool checkStand()
	{
        //傾きを取得
		fAngle = Vector3.Angle(Vector3.up,rigidbody.transform.rotation*Vector3.up);
        //ピンが傾いていたら倒れていると判定
		if (fAngle > PIN_LYING_DEGREE) {
			return true;
		}
		return false;
	}
    //ピンが立っているかどうかを取得するメソッド
	public bool GetStandFlag()
	{
		return bStand;
	}
    //ピンを元の位置に戻すメソッド
    public void FixedPosition()
    {
        this.transform.position = fixPos;
        this.transform.rotation = Quaternion.Euler(0, 0, 0);
        rigidbody.angularVelocity = fixRotVel;
        rigidbody.velocity = Vector3.zero;
    }

    public void SetStandPin(bool b)
    {
        bStand = b;
    }


    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject != GameObject.Find("Lane_comp"))
        {
            Debug.Log("エフェクトon");
            effect.SetActive(true);
        }
    }
}
