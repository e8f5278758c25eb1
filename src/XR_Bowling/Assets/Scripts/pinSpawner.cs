/*
 * Builds and manages a triangular rack of pins under this object and decides when a throw is over.
 * SetPinRow adds one row each time it runs, so racks grow from 10 to 15 to 21 pins. It also
 * records the back row's depth and an out-of-bounds box around the rack. Every frame Update
 * recounts standing and fallen pins, forces down pins that left the box, and runs the end-of-turn
 * timer. The timer is armed by the ball passing the back row or a gutter marker, or by any pin
 * falling. The turn ends after the standing count stays unchanged for 4 seconds, or 2 seconds in
 * the gutter.
 */
using UnityEngine;

public class pinSpawner : MonoBehaviour
{
	//定数
	const float PIN_SPACE = 18.5f;
	const float PIN_WALL_SPACE = 6.95f;
	const float STANDARD_RATE = 0.05f;
	/// <summary>
	/// The number of seconds the standing count must stay unchanged before the turn ends.
	/// </summary>
	const float TURN_END_TIME = 4.0f;
	const int MAX_PIN_NUM = 1000;
    const int MIN_PIN_NUM = 10;
    //ピンを設置する段数
    int START_PIN_ROW = 3;
    //設置するピンのプレハブ
    [SerializeField]
    GameObject pinPrefab;
    //ボールのオブジェクト
    [SerializeField]
    GameObject ballObj;
    //ゲームルールクラス
    [SerializeField]
    GameRuler Ruler;
    //アイキャッチャー
	[SerializeField]
    GameObject gatterlane;
    //UIを管理するクラス
    [SerializeField]
    UIController UIcontroll;


    /// <summary>
    /// Rebuilt from the child pins every frame by CountStandPin, together with nNumKnocdownPin,
    /// which counts fallen pins still present.
    /// </summary>
    [SerializeField]
    int nNumStandPin;
	/// <summary>
	/// Holds the previous frame's standing count. CheckPinMovement compares it with the current
	/// count to detect change.
	/// </summary>
	int nOldStandPin;
    [SerializeField]
    int nNumKnocdownPin;
	/// <summary>
	/// Offset of the front pin from this object's position. Pins are placed 1 unit higher than its
	/// y.
	/// </summary>
	[SerializeField]
	Vector3 PinSetPos;
	/// <summary>
	/// The size of the rack as last built. It is not reduced when RemovePin destroys fallen pins.
	/// Update shows strike when the fallen pins still present equal it, and spare when nFramePinNum
	/// does.
	/// </summary>
	int nAllPinNum;
    /// <summary>
    /// Pins down since the rack was built, computed as nAllPinNum minus those standing, so
    /// destroyed pins still count. For example, with 10 set, 3 removed after the first throw and 5
    /// now standing, the value is 5 while nNumKnocdownPin is 2.
    /// </summary>
    [SerializeField]
    int nFramePinNum;
	/// <summary>
	/// Timestamps from Time.realtimeSinceStartup, which ignores timeScale. End minus Start is how
	/// long the standing count has stayed unchanged.
	/// </summary>
	float fDetectStart;
	float fDetectEnd;
    /// <summary>
    /// True once the end-of-turn timer is running.
    /// </summary>
    [SerializeField]
    bool bTurnCheck;
    /// <summary>
    /// Once true, it stays true and makes CheckPinMovement call Ruler.NextTurn every frame until
    /// ResetAllFlag clears it.
    /// </summary>
    [SerializeField]
    bool bNextTurn;
    /// <summary>
    /// The back row's z, compared with the ball's position.z to arm the timer.
    /// </summary>
    float fPosZ_LastColum;
    /// <summary>
    /// Together with PinWallMIN, these are world-space corners of the box. KnockPin forces down any
    /// standing pin outside it.
    /// </summary>
    [SerializeField]
    Vector3 PinWallMAX;
    [SerializeField]
    Vector3 PinWallMIN;

	// Use this for initialization
	void Start () 
	{
        //変数初期化
        nNumStandPin = 0;
        nOldStandPin = 0;
        nNumKnocdownPin = 0;
        nAllPinNum = 0;
        fPosZ_LastColum = 0;
        PinWallMAX = Vector3.zero;
        PinWallMIN = Vector3.zero;
        //各種フラグの初期化
        ResetAllFlag();
        //ピンの生成
		SetPinRow ();
	}

    //各種フラグの初期化
    void ResetAllFlag()
    {
        bTurnCheck = false;
        bNextTurn = false;
        // The stamps only matter once bTurnCheck is set. Arming by the ball, or a change in the
        // standing count, overwrites both with the current time.
        fDetectStart = 0;
        fDetectEnd = 0;
    }

    // Update is called once per frame
    void Update () 
	{
        //スコアの更新
        CountStandPin();
        //ピンが影響を受ける対象を感知されているかを判定
        CheckPinMovement();
        //協力してるスコアを表示するUIに倒したコンボ数の設定
        UIcontroll.SetCombo(nNumKnocdownPin);
        //ピンが全て倒れた場合
		if (nNumKnocdownPin==nAllPinNum) {
            //UIにストライクの表示
            UIcontroll.SetDrawStrike(true);
        }
        else if(nFramePinNum==nAllPinNum)
        {
            //UIにスペアの表示
            UIcontroll.SetDrawSpare(true);
        }
    }
    //ピンを再生成するメソッド
    public void RespawnPin()
    {
        //子オブジェクトのしたについてるピンを削除
        DeleatePin();
        //ピンを設置
        SetPinRow();
        //各種フラグを初期化
        ResetAllFlag();
    }
    //ピンの設置を行うメソッド
    void SetPinRow()
    {
		// pinWall is the spacing within a row. Rows sit pinWall*sqrt(3)/2 apart in depth and are
		// offset half a spacing, so every three neighbouring pins form an equilateral triangle.
		float pinWall = 0.925f;
		nAllPinNum = 0;
        // The row count is incremented before building. The first call builds 4 rows (1+2+3+4 = 10
        // pins), the next builds 5 rows (15 pins), and so on, so every RespawnPin enlarges the
        // rack.
        START_PIN_ROW++;
		// i and j are declared outside the loops because their final values are read afterwards.
		// Both end equal to the row count n, which the gutter marker offset n*pinWall+0.695 uses;
		// with 4 rows that offset is 3.395.
		int i=0;
		int j=0;
		float fadd=0;
        //左から増やすようなイメージで
        //右肩下がりにする
        for (i=0;i<START_PIN_ROW;i++)
        {
            //深さ側に1段ずつ+
            fadd=i*Mathf.Sqrt(3)*pinWall*0.5f;
            //1段目は1本設置
            //2段目は2本設置
            //3段目は3本以下同理
            for (j = 0;j <= i; j++)
            {
                //プレハブからオブジェクトを生成
                GameObject pin=Instantiate(pinPrefab);
                //親を自分に設定
                pin.transform.parent=this.transform;
                //ピン設置位置 + 自分のオブジェクトの位置←おそらくエディタ側で自分の位置を動かすと動くはず
                Vector3 v3 = new Vector3 (PinSetPos.x + i * (pinWall * 0.5f) - pinWall * j, PinSetPos.y + 1, PinSetPos.z + fadd);
                // Example with PinSetPos (0,0,0): row 2 has pins at x 0.925, 0 and -0.925, at
                // depth 2*sqrt(3)*0.925*0.5 ≈ 1.602, before this object's position is added.
                v3 += this.transform.position;
                //オブジェクトの位置
                pin.transform.position=v3;
                //オブジェクトのサイズ
                pin.transform.localScale=new Vector3(3,3,3);
                //ピンの総数を数える
				nAllPinNum++;
            }
        }
        //最後列のピンのZ座標を記録
        fPosZ_LastColum = PinSetPos.z + fadd;
        //ガットラインの右左を決めるややこしそうなので
        float fGatterLaneSafe=i*pinWall+0.695f;
        //1列目のピンの位置から0.695m左右からほどよい距離にアイキャッチャーを配置
        gatterlane.GetComponent<gatterSafe>().SetGatterSafePos(fGatterLaneSafe);
        //ピンの生成地点よりもピンのプレハブ2つ分ぐらい長い範囲を設定しておく
        //もし座標がこの範囲から外れた場合はオブジェクトが端まで出ると判定し物理的な影響を受けないための処理をこの中の深さ限定で写す
        //落ちるかどうかはUnity上にあるコライダーで行ってるので直接判定はこのゲーム上では行っていない
        //理由としてはピンを立ってるかどうかの判定を行うと立っているものの過度に傾いたタイミングでtrueになってるピンが確認されたため
        //範囲Xはピンの両端から5mの余裕を持たせて設定
        PinWallMAX.x = PinSetPos.x+i*(pinWall*0.5f)+5;
        // With i and j both equal to n, this is PinSetPos.x - n*pinWall/2 - 5, mirroring MAX.x.
        // The back row reaches (n-1)*pinWall/2 from center, so each side keeps pinWall/2 + 5 of
        // margin; with 4 rows the limits are ±6.85.
        PinWallMIN.x = PinSetPos.x+i*(pinWall*0.5f)-pinWall*j-5;
        //範囲Y５、-5m以下に設定
        PinWallMAX.y =5;
        PinWallMIN.y = -5;
        //範囲Z前5m深さ5,-5mよりしたに設定
        PinWallMAX.z = PinSetPos.z + fadd +5;
        // Z runs from 5 in front of the front pin to 5 beyond the back row.
        PinWallMIN.z = PinSetPos.z-5;
        //ローカル座標での把握を行っているため自分の座標をたす
        PinWallMAX +=this.transform.position;
        // Adding this object's position turns the offsets into world coordinates, matching the pin
        // positions that KnockPin tests.
        PinWallMIN += this.transform.position;

        nNumStandPin = nAllPinNum;
        nNumKnocdownPin = 0;
        // A freshly built rack counts as all standing, so nFramePinNum becomes 0 and the strike
        // and spare labels are cleared.
        SetNowFramePinNum();
        //ストライクのUIの表示を隠しておく
        UIcontroll.SetDrawStrike(false);
        UIcontroll.SetDrawSpare(false);


    }
    //子オブジェクトのピンを全て削除するメソッド
    void DeleatePin()
    {
        //自分の子オブジェクトをそれぞれいじって行く用のための変数
		pinScript[] pins;
        //子オブジェクトを取得
        pins = this.GetComponentsInChildren<pinScript>();
        //取得したものが大量にあるため終わりが見えるまでループを回す
        foreach (pinScript pin in pins) 
		{
            //ピンを現在のゲームオブジェクトごと削除
            Destroy(pin.gameObject);
		}
    }
    //現在ピンが立っている本数（ピンが設置しているかどうか）のメソッド
    void CountStandPin()
	{
        // The previous count is saved before KnockPin and the recount, so this frame's standing
        // count can be compared with last frame's.
        nOldStandPin = nNumStandPin;
        //処理の一番最初動かしてる
        KnockPin();
		nNumStandPin = 0;
        nNumKnocdownPin = 0;
        // Destroy takes effect at the end of the frame, so pins removed by DeleatePin or RemovePin
        // stop being counted from the next frame on.
        pinScript[] pins = this.GetComponentsInChildren<pinScript>();
		//子オブジェクトをそれぞれいじって行く
		foreach (pinScript pin in pins)
		{
			if (pin.GetStandFlag ())
				nNumStandPin++;
			else
			{
				nNumKnocdownPin++;
				// Any fallen pin arms the turn timer, even before the ball reaches the back row.
				bTurnCheck = true;
			}
		}
        SetNowFramePinNum();
    }
    /// <summary>
    /// Destroys fallen pins and puts standing ones back at their spawn spots, leaving a smaller
    /// rack for the next throw. nAllPinNum keeps the full count.
    /// </summary>
    void RemovePin()
    {
        //自分の子オブジェクトをそれぞれいじって行く用のための変数
		pinScript[] pins;
        //子オブジェクトを取得
        pins = this.GetComponentsInChildren<pinScript>();
        //取得したものが大量にあるため終わりが見えるまでループを回す
        foreach (pinScript pin in pins)
        {
            if (!pin.GetStandFlag())
            {
                //ピンを現在のゲームオブジェクトごと削除
                Destroy(pin.gameObject);
            }
            else
            {
                //ピンの位置を元に位置に戻す
                pin.FixedPosition();
            }
        }
        // Clearing the flags stops the repeated Ruler.NextTurn calls and disarms the timer for the
        // next throw.
        ResetAllFlag();

    }
    //ピンとボールの動きを見てターンの終了を判定するメソッド
    void CheckPinMovement()
    {
        //次のターンに進む場合
        if (bNextTurn)
        {
            Ruler.NextTurn();
        }
        //まだ判定を始めていない場合
        if (!bTurnCheck)
        {
            //ボールが最後列のピンを越えた場合
            if (ballObj.transform.position.z > fPosZ_LastColum)
            {
                // Both stamps start at the same moment, so their difference counts up from 0 while
                // the standing count holds.
                bTurnCheck = true;
                fDetectStart = Time.realtimeSinceStartup;
                fDetectEnd = Time.realtimeSinceStartup;
            }
            //ボールがアイキャッチャーを越えた場合
            else if (CheckBallGatter())
            {
                bTurnCheck = true;
                fDetectStart = Time.realtimeSinceStartup;
                fDetectEnd = Time.realtimeSinceStartup;
            }
        }
        else
        {
            //立っているピンの本数に変化がない場合
            if (nNumStandPin == nOldStandPin)
            {
                // Only End advances while nothing changes. For example, if a pin falls 3.5 seconds
                // into a quiet stretch, both stamps reset, and the turn ends 4 seconds after that
                // fall.
                fDetectEnd = Time.realtimeSinceStartup;
            }
            else
            {
                //変化があった場合は計測し直す
                fDetectStart = Time.realtimeSinceStartup;
                fDetectEnd = Time.realtimeSinceStartup;
            }
            //ガターで2秒変化がなければ次のターンへ
            if (CheckBallGatter() && fDetectEnd - fDetectStart >= 2.0f)
            {
                // While the ball is beyond a gutter marker, the wait is 2 seconds instead of
                // TURN_END_TIME.
                bNextTurn = true;
            }
            //一定時間変化がなければ次のターンへ
            if (fDetectEnd - fDetectStart >= TURN_END_TIME)
            {
                bNextTurn = true;
            }
        }
    }
    //倒れたピンの数の取得
    public int GetCollapsedPins()
    {
        // Counts only fallen pins still present, unlike GetNowFramePinNum, which also counts pins
        // RemovePin has destroyed.
        return nNumKnocdownPin;
    }
    //立っているピンの数の取得
    public int GetStandPins()
    {
        return nNumStandPin;
    }
    //設置したピンの総数の取得
    public int NowGamePinNum()
    {
        return nAllPinNum;
    }
    //ピンを置き直すメソッド
    public void RelocatePin()
    {
        //全て倒れていたら再生成
        if (nNumStandPin == 0)
        {
            // With nothing standing, the whole rack is rebuilt, one row larger than before.
            RespawnPin();
        }
        else
        {
            //倒れたピンだけ取り除く
            RemovePin();
        }
    }
    #region ランダムでストライクにするための関数(未使用)
    //ストライクのメソッド
    void Strike()
    {
        //自分の子オブジェクトをそれぞれいじって行く用のための変数
		pinScript[] pins;
        //子オブジェクトを取得
        pins = this.GetComponentsInChildren<pinScript>();
        //取得したものが大量にあるため終わりが見えるまでループを回す
        foreach (pinScript pin in pins)
		{
			Transform pintorans=pin.transform;
            //ピンを倒す
            pintorans.rotation = Quaternion.Euler (90, 0, 0);
		}
	}
    #endregion
    //処理が自動でオーバーソールされてしまったピンを動かすように指示する関数
    void KnockPin()
    {
        //自分の子オブジェクトをそれぞれいじって行く用のための変数
		pinScript[] pins;
        //子オブジェクトを取得
        pins = this.GetComponentsInChildren<pinScript>();
        //取得したものが大量にあるため終わりが見えるまでループを回す
        foreach (pinScript pin in pins)
        {
            // Only standing pins are tested against the box. A forced pin is marked down and given
            // a spin of 3 about x, after which the branch below applies to it.
            if (pin.GetStandFlag())
            {
                //ずっと影響を受けてると今度は逆方向に吹っ飛ぶためすでに影響を受けたピンには干渉しないようにしている
                if (CheckOverLine(pin.transform.position))
                {
                    //ピンを倒れてるフラグに設定
                    pin.SetStandPin(false);
                    //ピンを吹っ飛ばす
                    pin.GetComponent<Rigidbody>().angularVelocity = new Vector3(3.0f, 0, 0);
                }
            }
            else
            {
                // Every fallen pin, whether it tipped over or was forced down, has its angular
                // velocity set to (1,0,0) on each frame.
                pin.GetComponent<Rigidbody>().angularVelocity = new Vector3(1.0f, 0, 0);
            }
        }

    }
    //ピンの区画ボーダーラインから出たかどうか
    private bool CheckOverLine(Vector3 cPos)
    {
        //いずれか1つ以上の条件でTrueを帰す
        return CheckXLine(cPos.x) || CheckYLine(cPos.y) || CheckZLine(cPos.z);
    }
    //X座標の制限を起こしたか
    private bool CheckXLine(float x)
    {
        //範囲より超えてるか下回ってるかで判定(0以上に行かないまでも横に飛んでいったものを制限する)
        return (PinWallMAX.x < x || PinWallMIN.x > x);
    }
    //Y座標の制限を起こしたか
    private bool CheckYLine(float y)
    {
        //範囲より超えてるか下回ってるかで判定(そこまでないが念のため)
        return (PinWallMAX.y < y || PinWallMIN.y > y);
    }
    //Z座標の制限を起こしたか
    private bool CheckZLine(float z)
    {
        //範囲より超えてるか下回ってるかで判定
        return (PinWallMAX.z < z || PinWallMIN.z > z);
    }
    //スコアの数の取得
    public int GetNowFramePinNum()
    {
        return nFramePinNum;
    }

    private void SetNowFramePinNum()
    {
        // For example, with 10 pins set and 4 standing, this gives 6.
        nFramePinNum = nAllPinNum - nNumStandPin;
    }
    /// <summary>
    /// ボールがアイキャッチャーにぶつかったか
    /// </summary>
    private bool CheckBallGatter()
    {
        //ボールのX座標取得
        float fBallX =ballObj.transform.position.x;
        //子オブジェクトに配置されてるアイキャッチャー用のトランスフォーム
        Transform[] tra = gatterlane.GetComponentsInChildren<Transform>();
        //ループを回して行くため
        foreach (Transform tr in tra)
        {
            //左用のアイキャッチャーの座標の判定
            if (tr.name == "Left")
            {
                //座標が左用のアイキャッチャーより左だった場合判定をTureにするため
                if (tr.transform.position.x > fBallX)
                {
                    // The ball counts as in the gutter when its x is beyond a child named Left or
                    // Right. The list from GetComponentsInChildren also includes gatterlane's own
                    // transform, but only those two names are tested.
                    return true;
                }
            }
            //右用のアイキャッチャーの座標の判定
            if (tr.name == "Right")
            {
                if (tr.transform.position.x < fBallX)
                {
                    return true;
                }
            }
        }
        // Returns false when the ball's x lies between the markers, or when no child has either
        // name.
        return false;
    }
}
