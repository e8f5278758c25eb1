/*
 * Holds shared bowling state that other components read and write through public fields. This
 * covers the round and throw count, the per-round strike or spare result, the total score and
 * per-round pins, and the throw tuning values. Start resets the score and counters. Update lets
 * held arrow keys tune the aim height scale, clamped to 0 to 1 in 0.01 steps. The same keys also
 * change throw power by 1 per frame, with no bounds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ボウリングゲームに関するスコア、ルールのやり取りを管理するクラス
/// </summary>
public class GameParameter : MonoBehaviour
{
    /// ユーザー指定の定数値
    /// <summary>
    /// MAXスキルスロット
    /// </summary>
    public enum UserDefine
    {
        SkillSlot_Max = 3,
    }

    /// <summary>
    /// Per-round result stored by GameRuler; Default is written for any throw that leaves pins
    /// standing.
    /// </summary>
    public enum BowlingParam
    {
        Default = 0,
        Spare,
        Strike,
    }

    public struct BowlingRoundParam
    {
        public int Score;
    }

    /// ゲームシステム上のConst変数
    //--------------------------------------------------
    /// <summary>
    /// ゲーム全体のラウンド数
    /// </summary>
    public int MaxGameRound = 10;
    /// <summary>
    /// 一投につき回復するポイント値
    /// </summary>
    public int BonusHealPoint = 10;
    //-------------------------------------------------

    /// ゲームラウンドのパラメータ
    //------------------------------------------------
    /// <summary>
    /// ゲームのラウンド
    /// </summary>
    public int GameRound;
    /// <summary>
    /// 一ラウンドの投擲数
    /// </summary>
    public int RoundThrowNumber = 1;
    /// <summary>
    /// ボーナスラウンドを除いたゲームのスタートラウンド
    /// </summary>
    public int GameStartRound;
    /// <summary>
    /// 投擲数
    /// </summary>
    public int throwCount;
    /// <summary>
    /// 各ラウンドのストライク、スペアの状態
    /// </summary>
    public Dictionary<int, BowlingParam> bowlingParamas = new Dictionary<int, BowlingParam>();
    /// <summary>
    /// A fixed ten-entry array, separate from bowlingParamas; writing one does not change the
    /// other.
    /// </summary>
    public BowlingParam[] bowlingParam = new BowlingParam[10];
    //--------------------------------------------------

    /// プレイヤーの計算データの位置
    //------------------------------------------------
    /// <summary>
    /// ユーザースコア
    /// </summary>
    public int UserScore;
    /// <summary>
    /// 各ラウンドのスコアをまとめたスコアボード
    /// </summary>
    public Dictionary<int, int> ScoreBoard = new Dictionary<int, int>();

    /// <summary>
    /// ゲームスライダーのマウススクロールによる高さスケール
    /// </summary>
    public float HeightScrollPercentage = 0.4f;
    /// <summary>
    /// プレイヤーがボールを投擲するときにかける力
    /// </summary>
    public float PlayerPower = 150.0f;
    /// <summary>
    /// ゲームの難易度に伴って疑似的に打つことをサポートするPlayerHelper用の力
    /// </summary>
    public Vector3 UserHelperPower = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// 必殺技の使用可能回数
    /// </summary>
    public int DeathBlowCredit = 1;
    /// <summary>
    /// プレイヤーのMagicPoint
    /// </summary>
    public int PlayerMagicPoint = 100;

    //---------------------------------------------------

    /// プレイヤー情報のデータ管理系
    //---------------------------------------------------
    /// <summary>
    /// プレイヤーが設定できるスロットスキルの上限値
    /// </summary>
    public int PlayerSetSlotNumber = 0;
    //---------------------------------------------------

    private void Start()
    {
        // GameRound starts at GameStartRound, which GameRuler treats as the round with no earlier
        // round to score bonuses against.
        InitializeGameParameter();
        InitializeUserSettings();
    }


    private void Update()
    {
        // GetKey is true on every frame the key is held. At 60 fps, one second on Up adds about
        // 0.6 (clamped at 1.0), and one second on Right adds 60 to PlayerPower.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            AddScrollPercentage();
            Debug.Log(HeightScrollPercentage);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            SubScrollPercentage();
            Debug.Log(HeightScrollPercentage);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            AddPlayerPower();            
            Debug.Log(PlayerPower);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            SubPlayerPower();
            Debug.Log(PlayerPower);
        }

    }

    /// <summary>
    /// ゲームのパラメータを初期化する
    /// </summary>
    public void InitializeGameParameter()
    {
        // ScoreBoard and bowlingParamas are left as they are; only the counters and the total
        // reset.
        throwCount = 0;
        UserScore = 0;
        // ゲームラウンドをスタートラウンドに初期化する
        GameRound = GameStartRound;
    }

    /// <summary>
    /// ユーザーの情報を初期化する
    /// </summary>
    public void InitializeUserSettings()
    {

    }

    /// <summary>
    /// HeightScrollPercentageの値を設定する処理
    /// </summary>
    /// <param name="addValue"></param>
    public void SetHeightScrollPercentage(float addValue)
    {
        // Adds the signed step and then clamps to the range 0 to 1. For example, 0.995 + 0.01 =
        // 1.005 becomes 1.0.
        HeightScrollPercentage += addValue;
        if (HeightScrollPercentage > 1.0f)
        {
            HeightScrollPercentage = 1.0f;
        }
        if (HeightScrollPercentage < 0.0f)
        {
            HeightScrollPercentage = 0.0f;
        }
    }

    /// <summary>
    /// UserScoreの値を増やす処理
    /// </summary>
    /// <param name="value"></param>
    public void AddScore(int value)
    {
        // No bounds, so a negative value lowers the total.
        UserScore += value;
    }

    /// <summary>
    /// プレイヤーの投擲を行うメソッドに代入するPlayerPowerの値を増やす処理
    /// </summary>
    public void AddPlayerPower()
    {
        // There is no limit, so power can reach zero or go below it, and BallController multiplies
        // the flick by it directly.
        PlayerPower++;
    }

    /// <summary>
    /// プレイヤーの投擲を行うメソッドに代入するPlayerPowerの値を減らす処理
    /// </summary>
    public void SubPlayerPower()
    {
        PlayerPower--;
    }

    /// <summary>
    /// 高さのスケールを上げる
    /// </summary>
    public void AddScrollPercentage()
    {
        // Steps by 0.01; the clamp lives in SetHeightScrollPercentage.
        SetHeightScrollPercentage(0.01f);
    }

    /// <summary>
    /// 高さスケールを下げる
    /// </summary>
    public void SubScrollPercentage()
    {
        SetHeightScrollPercentage(-0.01f);
    }

}
