/*
 * When ExecCheckMission is called and the mission in active slot 0 is complete, asks
 * MissionManager for the lowest-keyed unfinished mission, which becomes the only active one, and
 * opens the mission widget; if none remain, it only logs that.
 */
using UnityEngine;

//ミッションを見る人
public class MissionObserver : MonoBehaviour {

    //ミッション管理人
    [SerializeField]
    private MissionManager missionManager;
    //ミッションウィジェットを管理する人
    [SerializeField]
    private MissionViewer missionViewer;
    //ミッションチェックする日数管理
    private int missionIndex;

    void Start()
    {
    }

    void Update()
    {
    }

    //インデックス番目のミッションを見る
    public void ExecCheckMission()
    {
        //指定したミッションを達成している場合
        if (CheckMission(0))
        {
            //実行するミッションを探す
            missionIndex = missionManager.ExecNextMissionAll();
            //ミッションを表示
            if (missionIndex == -1)
            {
                Debug.Log("実行する必要のあるミッション終了");
            }
            else
            {
                missionViewer.ShowMission();
            }
        }
    }
    //指定したミッションが成功しているかどうか
    private bool CheckMission(int index)
    {
        return missionManager.WhetherOrNotMissionSucceededExec(index);
    }
}
