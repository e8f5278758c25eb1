/*
 * Registers three pin-count missions with MissionManager at startup and activates the first one.
 * Registration order gives them keys 0, 1 and 2. Each check reads pinSpawner.GetNowFramePinNum,
 * the number of pins down since the rack was last built, and passes once that reaches 1, 5 or 10.
 */
using UnityEngine;

public class MissionStructer : MonoBehaviour
{
    [SerializeField]
    MissionManager missionManager;
    [SerializeField]
    pinSpawner pinSpawner;
    // Use this for initialization
    void Start()
    {
        //ミッションを登録
        missionManager.RegistryMissionAddMissionColumn(Break1PinsMission, "ピンを1本倒せ!!");
        missionManager.RegistryMissionAddMissionColumn(Break5PinsMission, "ピンを5本倒せ!!");
        // Each text is stored under the same key as its check, which is what lets
        // GetExecMissionColums show the active mission's text.
        missionManager.RegistryMissionAddMissionColumn(Break10PinsMission, "ピンを10本倒せ!!");
        //最初に実行するミッション番号を設定
        missionManager.RegistryExecuteMissionNumber(new int[1] { 0 }, 1);

    }

    // Update is called once per frame
    void Update()
    {

    }
    //ミッション1
    bool Break1PinsMission()
    {
        Debug.Log("ミッション成功かどうか確認中(ミッション1):倒れたピンの数" + pinSpawner.GetNowFramePinNum());
        // For example, with 10 pins set and 4 still standing, the count is 6, which passes this
        // check and the 5-pin one but not the 10-pin one.
        if (pinSpawner.GetNowFramePinNum() >= 1)
        {
            return true;
        }
        return false;
    }
    //ミッション2
    bool Break5PinsMission()
    {
        Debug.Log("ミッション成功かどうか確認中(ミッション2):倒れたピンの数" + pinSpawner.GetNowFramePinNum());
        if (pinSpawner.GetNowFramePinNum() >= 5)
        {
            return true;
        }
        return false;
    }
    //ミッション３
    bool Break10PinsMission()
    {
        Debug.Log("ミッション成功かどうか確認中(ミッション3):倒れたピンの数" + pinSpawner.GetNowFramePinNum());
        if (pinSpawner.GetNowFramePinNum() >= 10)
        {
            return true;
        }
        return false;
    }
}
