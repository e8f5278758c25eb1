/*
 * Maps the left mouse button and Escape to the same kind of delegate callbacks that touch input
 * uses, and separately measures each click-drag as a swipe. Within one frame the release group
 * runs before the held group, which runs before the pressed-this-frame group. On a press frame,
 * press and position callbacks therefore fire before down. Flick records the cursor at Mouse0 down
 * and up. GetDirection then classifies the drag by its dominant axis, with a 30-pixel dead zone.
 */
using UnityEngine;
//PC
public class PCInput : MonoBehaviour
{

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

    /// <summary>
    /// These are cursor positions in screen pixels at the last Mouse0 press and release.
    /// Input.mousePosition always has z = 0.
    /// </summary>
    Vector3 touchStartPos;
    Vector3 touchEndPos;
    #endregion
    // Use this for initialization
    void Start()
    {

    }

    /*
     * 指定したキーや、ボタンが押されたら
     * ボールを生成するメソッドや
     * ダブルクリックを検知する関数
     * マウスの座標を取得するなどを実装。
     */
    void Update()
    {
        //左クリックを離した場合
        if (Input.GetMouseButtonUp(0))
        {
            //離した場合の処理
            inputRelease();
            //記録している座標等を初期化
            inputInitMouseData();
        }
        //左クリックした場合
        if (Input.GetMouseButton(0))
        {
            //左クリックしてたら実行する処理
            inputPress();
            //マウスの座標を取得
            inputMouseSave();
            //ミッションウィジェットを閉じる
            inputMissionButton();
        }

        
        //左クリックした瞬間
        if (Input.GetMouseButtonDown(0))
        {
            //クリックした瞬間実行する処理
            inputInfoButton();
            inputDown();
        }
        //右クリックした瞬間
        if (Input.GetMouseButtonDown(1))
        {
        }
        //Escapeキーが押された場合
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //Escapeキー押された時の処理
            inputOpenOptionWindow();
        }
        //フリックの座標を得る関数
        Flick();
    }
    /// <summary>
    /// KeyCode.Mouse0 edges match GetMouseButtonDown(0) and GetMouseButtonUp(0), so the recorded
    /// start and end fall on the frames that fire inputDown and inputRelease.
    /// </summary>
    void Flick()
    {
        //マウスの左クリックを押した瞬間
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            //クリックした座標を記録
            touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
        }
        //マウスの左クリックを離した瞬間
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            //離した座標を記録
            touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
            //フリックの方向を判定
            GetDirection();
        }
    }
    /// <summary>
    /// x and y are pixel deltas. A drag from (100,100) to (160,120) gives x = 60 and y = 20; since
    /// |y| &lt; |x| and 60 &gt; 30, the result is right. A drag of (20,5) is horizontal but under
    /// 30, so the result stays None. Only an exact tie, |x| == |y| such as no movement at all,
    /// gives touch.
    /// </summary>
    void GetDirection()
    {
        //押してそのまま離した場合、押した座標と離した座標の差異
        float x = touchEndPos.x - touchStartPos.x;
        //押してそのまま離した場合、押した座標と離した座標の差異
        float y = touchEndPos.y - touchStartPos.y;
        //動作判別用文字
        string pos = "None";
        //動作判別
        if (Mathf.Abs(y) < Mathf.Abs(x))
        {
            //右
            if (30 < x)
            {
                pos = "right";                
            }
            //左
            else if (-30 > x)
            {
                pos = "left";             
            }
        }
        else if (Mathf.Abs(x) < Mathf.Abs(y))
        {
            //上
            if (30 < y)
            {
                pos = "up";                
            }
            //下
            else if (-30 > y)
            {
                pos = "down";             
                
            }
        }
        else
        {
            pos = "touch";
        }
        switch (pos)
        {
            //上
            case "up":
                break;
            //下
            case "down":
                break;
            //右
            case "right":
                break;
            //左
            case "left":
                break;
            case "touch":
                break;
        }
    }
}
