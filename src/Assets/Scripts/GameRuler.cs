/*
 * Runs the turn and round flow and scores each throw. NextTurn first scores the fallen pins into
 * GameParameter, runs the mission checks and advances the throw count. It then starts the next
 * round or relocates the standing pins. Last, it resets the ball to its Start position, rebinds it
 * to BallController and clears any extra balls. Results, bonuses and the per-round pins are keyed
 * by GameRound. Reaching MaxGameRound shows the ten-round result and disables the pin spawner.
 */
using UnityEngine;

public class GameRuler : MonoBehaviour
{
    /// Fields
    //----------------------------------------------------
    [SerializeField] private GameParameter	gameParameter;
    [SerializeField] private GameObject ballObj;
    Vector3 BallRepopPos;
    [SerializeField] private BallController ballController;
    [SerializeField] private MissionObserver missionObserver;
    [SerializeField] private UserInfomationViewer userInfomationViewer;
    [SerializeField] private pinSpawner spawner;
    [SerializeField] private UIController uicontroll;
    [SerializeField] private SkillManager skillManager;
    [SerializeField] HealthController hpBar;
    /// <summary>
    /// MP restored on a strike.
    /// </summary>
    const int HEAL_MP_VALUE = 10;
    //----------------------------------------------------

    void Start()
    {
        // Captured once, so RepopBall returns the ball to where it sat when the scene started.
        BallRepopPos = ballObj.transform.position;
    }

    void Update()
    {

    }

    /// <summary>
    /// ゲーム得点の計算処理
    /// </summary>
    /// <param name="pins">倒れたピンの数</param>
    public void CalculateUserScore(int pins)
    {
        /// ストライクとスペアのスコア計算
        //------------------------------------
        // 全てのピンが倒れた時
        if (spawner.GetStandPins() == 0)
        {
            
            // All pins down on the round's first throw is a strike and restores HEAL_MP_VALUE MP;
            // all pins down on a later throw is a spare. Each throw overwrites the round's entry.
            if (gameParameter.throwCount == 0)
            {
                gameParameter.bowlingParamas[gameParameter.GameRound] = GameParameter.BowlingParam.Strike;
                uicontroll.SetDrawStrike(true);
                Debug.Log("ストライク");
                hpBar.AddHealth(HEAL_MP_VALUE);
            }
            else
            {
                gameParameter.bowlingParamas[gameParameter.GameRound] = GameParameter.BowlingParam.Spare;
                uicontroll.SetDrawSpare(true);
                Debug.Log("スペア");
            }
        }
        else
        {

            gameParameter.bowlingParamas[gameParameter.GameRound] = GameParameter.BowlingParam.Default; 
        }
        // 最初のラウンドではない時
        if (gameParameter.GameStartRound != gameParameter.GameRound)
        {
            
            // 前ラウンドがストライクだった時
            if (gameParameter.bowlingParamas[gameParameter.GameRound - 1] == GameParameter.BowlingParam.Strike)
            {
                Debug.Log("ストライク時の得点計算");
                // 二つ前のラウンドもストライク
                if (gameParameter.GameStartRound != gameParameter.GameRound - 1 && gameParameter.bowlingParamas[gameParameter.GameRound - 2] == GameParameter.BowlingParam.Strike && gameParameter.throwCount == 0)
                {
                    // After two strikes in a row, the first throw here counts three times: 7 pins
                    // add 7 + 7 + 7 = 21 to the total.
                    gameParameter.AddScore(pins);
                }
                // A previous strike doubles every throw of this round.
                gameParameter.AddScore(pins);
            }
            
            // 前ラウンドがスペアだった時
            if (gameParameter.bowlingParamas[gameParameter.GameRound-1] == GameParameter.BowlingParam.Spare)
            {
                Debug.Log("スペア時の得点計算");
                
                // A previous spare doubles only the first throw.
                if(gameParameter.throwCount == 0)
                {
                    gameParameter.AddScore(pins);
                }
            }
        }
        //-------------------------------------
        gameParameter.AddScore(pins);
        // ScoreBoard holds raw pins per round: the first throw sets the entry and later throws add
        // to it. Bonuses go only into UserScore.
        gameParameter.ScoreBoard[gameParameter.GameRound] = gameParameter.throwCount == 0 ? pins : gameParameter.ScoreBoard[gameParameter.GameRound] + pins;
    }

    void InitializeTurn()
    {
        gameParameter.throwCount = 0;
    }
    void InitializeRound()
    {
        gameParameter.GameRound = 0;
    }

    public void NextTurn()
    {
        // Scores before throwCount is incremented, so CalculateUserScore sees 0 for the round's
        // first throw.
        CalculateUserScore(spawner.GetCollapsedPins());
        missionObserver.ExecCheckMission();

        gameParameter.throwCount++;
        // A strike ends the round even when more throws are allowed. Otherwise only the fallen
        // pins are relocated and the round continues.
        if (gameParameter.throwCount >= gameParameter.RoundThrowNumber || 
            /*  ボーナスポイント   */                                  gameParameter.bowlingParamas[gameParameter.GameRound] == GameParameter.BowlingParam.Strike)
        {

            NextRound();
        }
        else
        { 
            spawner.RelocatePin();
        }
        // The ball is reset and rebound before ClearBallList, which rebuilds the list from the
        // selected ball.
        RepopBall();
        ballController.SetControllBallObj(ballObj);
        ballController.ClearBallList();
    }

    void NextRound()
    {
        // The throw count resets before the round advances, and the pins are fully respawned.
        InitializeTurn();
        gameParameter.GameRound++;
        spawner.RespawnPin();
        // The result text needs ScoreBoard entries for keys 0 through 9; a missing key throws
        // KeyNotFoundException.
        if (gameParameter.GameRound >= gameParameter.MaxGameRound)
        {
            Debug.Log("ゲーム終了");

            string showResult = "Round1  : "+gameParameter.ScoreBoard[0]
                                + "\n" + "Round2  : " + gameParameter.ScoreBoard[1]
                                + "\n" + "Round3  : " + gameParameter.ScoreBoard[2]
                                + "\n" + "Round4  : " + gameParameter.ScoreBoard[3]
                                + "\n" + "Round5  : " + gameParameter.ScoreBoard[4]
                                + "\n" + "Round6  : " + gameParameter.ScoreBoard[5]
                                + "\n" + "Round7  : " + gameParameter.ScoreBoard[6]
                                + "\n" + "Round8  : " + gameParameter.ScoreBoard[7]
                                + "\n" + "Round9  : " + gameParameter.ScoreBoard[8]
                                + "\n" + "Round10 : " + gameParameter.ScoreBoard[9];
            uicontroll.ShowResult(showResult, "AllScore : "+gameParameter.UserScore);
            spawner.gameObject.SetActive(false);
        }




        // Runs after every round, including the last one. Skill flags are turned off, so skills
        // must be set again each round.
        userInfomationViewer.Open();
        skillManager.SkillFragOff();
    }

    /// <summary>
    /// ボールをもう一度generateする
    /// </summary>
    void RepopBall()
    {
        // Resets the pose and velocities directly, then reopens throwing with CanThrowOn.
        ballObj.transform.position      = BallRepopPos;
        ballObj.transform.rotation      = Quaternion.Euler(0, 0, 0);
        Rigidbody tBall                 = ballObj.GetComponent<Rigidbody>();
        tBall.angularVelocity           = new Vector3(0, 0, 0);
        tBall.velocity                  = Vector3.zero;
        ballController.CanThrowOn();
    }
}
