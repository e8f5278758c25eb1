/*
 * Turns the first touch and the Escape key into calls on public delegate fields that other
 * components assign. The delegates are invoked without null checks, so every one used below must
 * be set before input arrives, or the call throws NullReferenceException. A Began touch fires the
 * press, position-save and mission-button callbacks, then info-button and down. A Moved or
 * Stationary touch fires only the press group. An Ended touch fires release and then the position
 * reset.
 */
using UnityEngine;
//モバイル
public class MobileInput : MonoBehaviour {

    //入力が行われた際オーバーライドされたイベントが呼び出される関数の型
    public delegate void InputMethod();
#region 変数たち(今回はイベント呼び出しをしてるだけ)
    //入力行った瞬間
    public InputMethod inputDown;
    //入力し続けてる時
    public InputMethod inputPress;
    //離した時
    public InputMethod inputRelease;
    //ダブルクリックだったら
    public InputMethod inputDeathBlow;
    //オプション画面を開く
    public InputMethod inputOpenOptionWindow;
    //マウス位置を取得する
    public InputMethod inputMouseSave;
    //マウスの位置の記録初期化
    public InputMethod inputInitMouseData;
    //ミッションウィジェットを閉じる
    public InputMethod inputMissionButton;
    //インフォメーションウィジェットを閉じる
    public InputMethod inputInfoButton;
    #endregion
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        //指が触れている場合
        if (Input.touchCount > 0)
        {
            // Only touch 0 is read, so additional fingers have no effect.
            TouchPhase phase = Input.GetTouch(0).phase;
            //指を離した場合
            if (phase == TouchPhase.Ended)
            {
                //離した場合の処理
                inputRelease();
                //記録している座標等を初期化
                inputInitMouseData();
            }
            //触れ続けている場合
            if (phase == TouchPhase.Began || phase == TouchPhase.Moved || phase == TouchPhase.Stationary)
            {
                //触れてたら実行する処理
                inputPress();
                //指の座標を取得
                inputMouseSave();
                //ミッションウィジェットを閉じる
                inputMissionButton();
            }
            //触れた瞬間
            if (phase == TouchPhase.Began)
            {
                //触れた瞬間実行する処理
                inputInfoButton();
                inputDown();
            }
        }
        //戻るキーが押された場合
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Unity reports the Android back button as KeyCode.Escape, so it opens the options
            // window too.
            inputOpenOptionWindow();
        }
	}
}
