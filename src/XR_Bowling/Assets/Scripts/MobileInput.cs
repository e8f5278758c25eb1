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
		
	}
}
