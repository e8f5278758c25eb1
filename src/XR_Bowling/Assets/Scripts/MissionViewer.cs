using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CloseMission deactivates this object, so Update and WriteMissionColumn run only while the widget
/// is shown.
/// </summary>
public class MissionViewer : MonoBehaviour {

    //ミッション管理クラス
    [SerializeField]
    private MissionManager missionManager;
    //ミッションを表示するウィジェット
    [SerializeField]
    private Text  missionColumn;
    //入力を管理するクラス
    [SerializeField]
    private InputManager inputManager;
    //何日目のミッションかを管理するための番号
    private int missionIndex;
	// Use this for initialization
	void Start () {
        //ミッションを開始
        missionManager.StartMission();
        //ミッションウィジェットを閉じる
        inputManager.SetExecInputMissionWidgetButton(CloseMission);
        //ミッションウィジェットを閉じる
        CloseMission();
    }
	
	// Update is called once per frame
	void Update () {
        //ミッション説明を表示
        WriteMissionColumn();
    }
    //ミッション説明の表示
    void WriteMissionColumn()
    {
        //ミッションウィジェットにミッションのカラムを設定
        missionColumn.text = missionManager.GetExecMissionColums(missionIndex);
    }
    //ミッションの確認
    public void ChangeMissionIndex(int index)
    {
        // index must be below GetExecutingMissionNumber, or GetExecMissionColums throws on the
        // next Update.
        missionIndex = index;
    }
    //ミッションウィジェットを開く
    public void ShowMission()
    {
        //ミッションウィジェットをアクティブにする
        this.gameObject.SetActive(true);
    }
    //ミッションウィジェットを閉じる
    public void CloseMission()
    {
        //ミッションウィジェットを非アクティブにする
        this.gameObject.SetActive(false);
    }
}
