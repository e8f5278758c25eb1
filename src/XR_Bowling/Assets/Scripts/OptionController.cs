/*
 * Drives the options panel. At start it copies scroll percentage and player power from
 * GameParameter into local fields. The player changes them with immediate-mode GUI sliders, and
 * Update writes them back every frame. The panel is shown through the open-window input callback
 * and hidden by its close button. While hidden, its Update and OnGUI do not run, so GameParameter
 * is only written while the panel is open. The object must begin active, so that Start can
 * register these callbacks before it hides itself. A second button loads the scene named Title.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionController : MonoBehaviour
{
    #region ゲームパラメータ
    [SerializeField]
    private GameParameter gameParameter;
    #endregion

    #region 入力を管理するクラス
    [SerializeField]
    private InputManager inputManager;
    #endregion
    #region ボタン一覧
    [SerializeField]
    private Button closeWidgetButton;
    [SerializeField]
    private Button quitGameButton;
    #endregion 

    #region BGM一覧
    [SerializeField]
    private AudioClip audio;
    #endregion
    #region スライダーを動かした結果受け取るための変数
    //音量
    public float hSliderValue = 0.0f;
    //レーンのスクロールスピード
    float moveHeightPercentage;
    //プレイヤーが投げる玉の速さ
    float playerPower;
    #endregion
    // Use this for initialization
    void Start()
    {
        //ゲームパラメータに元から設定されていた値を代入
        moveHeightPercentage = gameParameter.HeightScrollPercentage;
        playerPower = gameParameter.PlayerPower;
        //オプションウィジェットを開くためのボタンを登録
        inputManager.SetExecInputOpenOptionWindow(ShowWidget);
        //オプションウィジェットを閉じるボタンにメソッド登録
        closeWidgetButton.onClick.AddListener(CloseWidget);
        //タイトルに戻るボタンにメソッドを登録
        quitGameButton.onClick.AddListener(ToTitle);
        //オプションウィジェットを閉じる
        CloseWidget();
    }

    // Update is called once per frame
    void Update()
    {
        //情報を更新
        gameParameter.HeightScrollPercentage = moveHeightPercentage;
        // OnGUI runs after Update, so a slider moved in one frame reaches GameParameter on the
        // next frame's Update.
        gameParameter.PlayerPower = playerPower;
    }
    /// <summary>
    /// GUIの表示
    /// </summary>
    void OnGUI()
    {
        // 表示の大きさと余白の割合
        const float btnSizeX = 0.05f;
        // GUI.HorizontalSlider clamps its value to the given range. A starting value outside the
        // range is therefore pulled in on the first draw; for example, a PlayerPower of 600
        // becomes 500.
        const float btnSizeY = 0.7f;
        // fWidth serves as the vertical step between controls and fHeight as each control's width.
        // On a 1920x1080 screen, the step is 54 and the width 1344, controls start at x 288, and
        // the six rows sit at y 378, 432, 486, 540, 594 and 648.
        const float btnmarginX = 0.15f;
        //画面中央の座標
        Vector2 sc = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        //横幅
        float fWidth = Screen.height * btnSizeX;
        //高さ
        float fHeight = Screen.width * btnSizeY;

        /*
         * レーンの傾斜角度の変数と
         * プレイヤーの速さの変数と
         * 音量の変数を
         * スライダーで設定
         */
        //レーンの角度表示
        GUI.Label(new Rect(Screen.width * btnmarginX, sc.y - fWidth * 3, fHeight, fHeight * 0.2f), "MoveHightPercentage :" + moveHeightPercentage);
        //レーンの傾斜角度を変える変数
        moveHeightPercentage = GUI.HorizontalSlider(new Rect(Screen.width * btnmarginX, sc.y - fWidth * 2, fHeight, fHeight * 0.2f), moveHeightPercentage, 0.0f, 1.0f);
        //プレイヤーが投げる玉の速さの表示
        GUI.Label(new Rect(Screen.width * btnmarginX, sc.y - fWidth * 1, fHeight, fHeight * 0.2f), "PlayerPower:" + playerPower);
        //プレイヤーが投げる玉の速さを変更する変数
        playerPower = GUI.HorizontalSlider(new Rect(Screen.width * btnmarginX, sc.y, fHeight, fHeight * 0.2f), playerPower, 0.0f, 500.0f);
        //音量の表示
        GUI.Label(new Rect(Screen.width * btnmarginX, sc.y + fWidth * 1, fHeight, fHeight * 0.2f), "Volume :" + hSliderValue);
        //音量を変わる変数
        hSliderValue = GUI.HorizontalSlider(new Rect(Screen.width * btnmarginX, sc.y + fWidth * 2, fHeight, fHeight * 0.2f), hSliderValue, 0.0f, 1.0f);
    }
    //タイトルに戻る
    private void ToTitle()
    {
        // The scene must be in the build settings under this exact name.
        SceneManager.LoadScene("Title");
    }
    //オプションウィジェットを開く
    public void ShowWidget()
    {
        //オプションウィジェットをアクティブにする
        this.gameObject.SetActive(true);
    }
    //オプションウィジェットを閉じる
    private void CloseWidget()
    {
        //オプションウィジェットを非アクティブにする
        this.gameObject.SetActive(false);
    }
}
