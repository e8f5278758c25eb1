/*
 * Keeps a numbered registry of parameterless mission checks, their completion flags and optional
 * display text, plus a second list naming which registered missions are currently active. Each
 * registration takes the next integer key from 0 upward, and RegistryExecuteMissionNumber fills
 * active slots 0 to n-1 with those keys. After StartMission, Update calls the check of every
 * active, unfinished mission each frame and sets its flag to true on success. Only registration
 * writes false. Callers pass an active slot to the Exec methods and a registration key to the All
 * methods, which are two different index spaces.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionManager : MonoBehaviour
{
    //ミッション一覧に登録する際に使用
    public delegate bool MissionMethod();
    //遊ぶ時間に対するミッションの総数
    enum MissionDefine
    {
        MAX_MISSION = 3
    }
    //ミッション総数
    private int missionNumber;
    //実行中のミッション総数
    private int execMissionNumber;
    //ミッションの実行可能フラグ
    [SerializeField]
    private bool isMission;
    //ミッションを登録
    private Dictionary<int, MissionMethod> missionList = new Dictionary<int, MissionMethod>();
    //ミッションがクリアされたかどうか
    private Dictionary<int, bool> missionCompletedList = new Dictionary<int, bool>();
    //目標値が上書きされたミッションを登録
    private Dictionary<int, int> execMissionList = new Dictionary<int, int>();
    //ミッションを日本語で表現
    private Dictionary<int, string> missionsColumn = new Dictionary<int, string>();

    void Start()
    {
    }

    void Update()
    {
        //ミッションの実行可能フラグが立った場合
        if (isMission)
        {
            //実行中のミッションの数だけ確認
            for (int count = 0; count < execMissionNumber; count++)
            {
                //記録されている番号を超えた番号が設定されている場合
                if (execMissionList[count] >= missionNumber || execMissionList[count] < 0)
                {
                    // Slot values outside 0 to missionNumber-1 are logged and skipped every frame
                    // instead of being looked up, because missionList and missionCompletedList
                    // only hold keys that registration created.
                    Debug.Log("不明な値がミッションとして設定されています。");
                    //処理しないで次のループに行く
                    continue;
                }
                //実行中のミッションがクリアされた場合
                if (missionCompletedList[execMissionList[count]])
                {
                    //処理しないで次のループに行く
                    continue;
                }
                //ミッションの成功判定チェック
                bool succeeded = missionList[execMissionList[count]]();
                // A mission's check runs again every frame until it first returns true. After
                // that, the completed test above skips it.
                Debug.Log("ミッション成功かどうか確認中...");
                //チェックした結果成功してた場合
                if (succeeded)
                {
                    //ミッションクリアフラグを立てる
                    missionCompletedList[execMissionList[count]] = succeeded;
                    //ミッションクリア
                    Debug.Log("ミッション成功!! : ミッション番号->" + execMissionList[count]);
                }
            }
        }
    }
    //ミッションを実行可能にする
    public void StartMission()
    {
        // Update ignores all missions until this flag is true. Because the field is serialized, it
        // can also start true from the Inspector.
        isMission = true;
    }
    //ミッションチェックを行う関数
    // - MissionMethod :　メソッド本体
    // - missionColumn :　ミッションの内容
    public void RegistryMissionAddMissionColumn(MissionMethod method, string missionColumn)
    {
        //ミッションの内容を登録
        missionsColumn[missionNumber] = missionColumn;
        //渡されたメソッドを登録
        RegistryMission(method);
    }
    //ミッションチェックを行う関数
    // - MissionMethod :　メソッド本体
    public void RegistryMission(MissionMethod method)
    {
        //渡されたメソッドを登録
        missionList[missionNumber] = method;
        //記録されているミッションをクリアしてないものとする
        missionCompletedList[missionNumber] = false;
        //記録数加算
        missionNumber++;
        // missionNumber has already been incremented, so the next log shows the new count. For
        // example, it shows 3 after the third registration, whose key was 2.
        Debug.Log("ミッション登録");
        Debug.Log(missionNumber);
    }
    //ミッションチェックを削除する関数
    // missionIndex : 削除番号
    private void RemoveMission(int missionIndex)
    {

    }
    //実行中のミッションチェックを削除する関数
    // missionIndex : 削除番号
    private void RemoveExecMission(int missionIndex)
    {

    }
    //更新した場合ミッションを更新するための実行するミッションを登録する関数
    // - execMissionNumbers : 登録するする番号
    // - missionNumber      : 後どのくらい登録するか
    public void RegistryExecuteMissionNumber(int[] execMissionNumbers, int missionNumber)
    {
        //登録する情報
        execMissionNumber = missionNumber;
        // The parameter missionNumber shadows the field, so this sets the active count, not the
        // registered count. The count is replaced, not added to; slots at or above it keep old
        // entries that Update no longer reads.
        Debug.Log("実行ミッション登録");
        Debug.Log(execMissionNumber);
        Debug.Log("実行ミッション番号");
        //登録処理
        for (int count = 0; count < missionNumber; count++)
        {
            //指定された番号を登録
            execMissionList[count] = execMissionNumbers[count];
            // execMissionNumbers must hold at least missionNumber elements, or this array read
            // throws IndexOutOfRangeException.
            Debug.Log(execMissionList[count]);
        }
    }
    //登録されているミッションを全て走査して実行されていないミッションが見つかるまで走査する関数(戻り値に見つかったミッション登録番号が帰ります)
    public int ExecNextMissionAll()
    {
        //記録されているミッションチェックを順番に走査
        for (int count = 0; count < missionNumber; count++)
        {
            //実行されてない場合
            if (!WhetherOrNotMissionSucceededAll(count))
            {
                //実行する必要のあるミッションを登録
                RegistryExecuteMissionNumber(new int[] { count }, 1);
                //登録番号を返す
                return count;
            }
        }
        //見つからなかった場合はエラー番号を返す
        return -1;
    }
    //実行するために登録されたミッションを走査して実行されていないミッションが見つかるまで走査する関数(戻り値に見つかったミッション登録番号が帰ります)
    public int ExecNextMission()
    {
        //実行中のミッションから実行されていないミッションを探す
        for (int count = 0; count < execMissionNumber; count++)
        {
            //実行されてない場合
            if (!WhetherOrNotMissionSucceededExec(count))
            {
                //実行する必要のあるミッションを登録
                RegistryExecuteMissionNumber(new int[] { count }, 1);
                //登録番号を返す
                return count;
            }
        }
        //見つからなかった場合はエラー番号を返す
        return -1;
    }
    //記録されているミッションチェックの総数の取得
    public int GetMissionNumber()
    {
        // This is also one past the highest key: after three registrations it returns 3, and the
        // valid keys are 0 to 2.
        return missionNumber;
    }
    //登録された実行するミッションが成功しているかを返す関数
    public bool WhetherOrNotMissionSucceededExec(int index)
    {
        // index is an active slot, translated to a key. After RegistryExecuteMissionNumber(new[] {
        // 2 }, 1), index 0 reads mission 2's flag. A slot or key that was never written makes the
        // dictionary indexer throw KeyNotFoundException.
        return missionCompletedList[execMissionList[index]];
    }
    //記録されているミッションチェックが成功しているかを返す関数
    public bool WhetherOrNotMissionSucceededAll(int index)
    {
        // index is the registration key itself. ExecNextMissionAll tests keys from 0 upward with
        // this method and makes the first unfinished one the only active slot, returning its key.
        // When every mission is done it returns -1 and leaves the active list as it was.
        return missionCompletedList[index];
    }
    //実行するミッションの数の取得
    public int GetExecutingMissionNumber()
    {
        return execMissionNumber;
    }
    //実行するミッションのカラムを返す
    public string GetExecMissionColums(int index)
    {
        // Uses the same slot-to-key translation. The key also needs text, which only
        // RegistryMissionAddMissionColumn stores.
        return missionsColumn[execMissionList[index]];
    }
}
