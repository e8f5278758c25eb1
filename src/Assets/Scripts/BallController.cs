/*
 * Drives the player's ball through three input handlers. A press resets the ball to the start
 * point. While the button is held, the ball follows the pointer relative to where the press began.
 * A release applies a force built from InputManager's flick direction times
 * GameParameter.PlayerPower. Update keeps a forward power from vertical mouse motion, which
 * replaces the flick's z on non-mobile platforms. Update also closes canthrow once the ball's
 * forward speed reaches CAN_RE_THROW_SPEED, and only CanThrowOn reopens it. A strong enough throw
 * also fires each registered skill that SkillManager flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallController : MonoBehaviour
{
    /// <summary>
    /// Callback type for skills stored in skillMethod: takes and returns nothing.
    /// </summary>
    public delegate void SkillMethod();
    /// 定数
    //-------------------------------------------
    private const float CAN_RE_THROW_SPEED = 15.0F;
    /// <summary>
    /// The z coordinate of the aiming plane, used both for the start position and in
    /// SetThrowPosition.
    /// </summary>
    private const float ballZValue = -9.0F;
    //-------------------------------------------

    /// Fields
    //---------------------------------------------
    float DEFAULT_BALL_MASS = 10.0f;
    Vector3 BALL_START_POSITION = new Vector3(0,5.0f,ballZValue);

    /// <summary>
    /// Gates every input handler and SetThrowPosition. Update clears it once the ball's z velocity
    /// reaches CAN_RE_THROW_SPEED, and only CanThrowOn sets it again.
    /// </summary>
    [SerializeField] private bool canthrow = true;                                              // ボールを投げることができるか
    [SerializeField] public GameObject selectedBallObj;                                         // 選んだボールのオブジェクト
    /// <summary>
    /// Seeded with selectedBallObj. ClearBallList keeps the entry named MainBall, destroys the
    /// rest, and reseeds the list.
    /// </summary>
    private List<GameObject> ballObjList = new List<GameObject>();   // 生成したボールのリスト

    [System.NonSerialized] private Rigidbody ballRigidBody;                                     // ボールゲームオブジェクトのrigidBody
    private Transform ballTransform;                                                            // ボールゲームオブジェクトのTransfom
    private DeathBlowPlayer deathBlow;                                                          // ボールオブジェクトの子にある"DeathBlowPlayer"へのリファレンス

    [SerializeField] private InputManager inputManager;                                         // インプットマネージャー
    [SerializeField] private GameParameter gameParameter;                                       // ゲームパラメータ
    [SerializeField] private SpritBall spritBall;                                               // スプリットスキル
    [SerializeField] private RapidFireBall rapidFireBall;                                       // 速射スキル

    Vector3 prevMousePosition;                   // 押し始めたマウスの位置
    /// <summary>
    /// True from the first press frame until release; while it is true, prevMousePosition stays
    /// fixed as the drag origin.
    /// </summary>
    [SerializeField] bool throwflag;
    [SerializeField] SkillManager skillManager; // スキル情報を保存するマネージャー

    /// <summary>
    /// Slots 0 to 2. SetSkillMethod with any other index throws IndexOutOfRangeException.
    /// </summary>
    private SkillMethod[] skillMethod = new SkillMethod[3];         // スキルを発動するメソッドを格納する配列

    /// <summary>
    /// Running power from vertical mouse motion. z_pow_2 is its last value while the button was
    /// held, and ThrowBall reads it.
    /// </summary>
    float z_pow = 0;
    float z_pow_2 = 0;
    float mouse_move_y;
    /// <summary>
    /// The last force applied by ThrowBall, returned by GetForce.
    /// </summary>
    Vector3 Force = new Vector3(0, 0, 0);
    /// <summary>
    /// ボールの現在の投球方向のベクトルの値を返す
    /// </summary>
    /// <returns>球の現在のベクトル</returns>
    public Vector3 GetForce()
    {
        return Force;
    }

    /// <summary>
    /// スキルを設定する
    /// </summary>
    /// <param name="method">メソッド</param>
    /// <param name="nNum">スキルの配列番号</param>
    public void SetSkillMethod(SkillMethod method, int nNum)
    {
        // A later call with the same index replaces the earlier skill.
        skillMethod[nNum] = method;
    }

    /// <summary>
    /// ボールのオブジェクトを設定する
    /// </summary>
    /// <param name="obj">ボールのオブジェクト</param>
    public void SetControllBallObj(GameObject obj)
    {
        // Re-caches the rigidbody, the transform and the DeathBlowPlayer child (found even when
        // inactive), so later moves and throws act on this ball. It does not add the ball to
        // ballObjList.
        selectedBallObj = obj;
        ballRigidBody = selectedBallObj.GetComponent<Rigidbody>();
        ballTransform = selectedBallObj.GetComponent<Transform>();
        deathBlow = selectedBallObj.GetComponentInChildren<DeathBlowPlayer>(true);
    }

    private void Start()
    {
        // The handlers are passed to InputManager here. Its SetExecInput calls look up the input
        // component that InputManager adds in Awake.
        AddBall(selectedBallObj);
        ballRigidBody   = selectedBallObj.GetComponent<Rigidbody>();
        ballTransform = selectedBallObj.GetComponent<Transform>();
        deathBlow       = selectedBallObj.GetComponentInChildren<DeathBlowPlayer>(true);
        inputManager.SetExecInputPressMethod(ExecuteSetBallPosition);     // 関数ポインタを渡しておく（流石にリフレクションを使うわけにはいかなかった……）
        inputManager.SetExecInputDownMethod(ExecuteBallInitialize);         // 関数ポインタを渡しておく
        inputManager.SetExecInputReleaseMethod(ExecuteThrowBall);           // 関数ポインタを渡しておく
    }

    private void Update()
    {
        // A new press restarts the power from zero.
        if (Input.GetMouseButtonDown(0))
        {
            z_pow = 0;
            ballRigidBody.ResetInertiaTensor();
        }
        if (Input.GetMouseButton(0))
        {
            mouse_move_y = Input.GetAxis("Mouse Y");
            mouse_move_y *= 10000.0f;

            // Keeps a peak: a larger sample replaces z_pow, and any smaller sample lowers it by
            // 1500 for that frame.
            if (z_pow < mouse_move_y)
            {

                z_pow = mouse_move_y;

            }

            if (z_pow > mouse_move_y)
            {
                mouse_move_y = (z_pow - 1500);
                z_pow = mouse_move_y;

            }
            // Values from 0 up to 13000 snap to 0. For example, a peak of 14000 falls to 12500 on
            // the next slower frame and then becomes 0. Negative values pass through unchanged.
            if (0 <= z_pow && z_pow < 13000)
            {
                z_pow = 0;
            }
            z_pow_2 = z_pow;
        }
        if (canthrow)
        {
            // Locking depends on the physics velocity, not on the release event.
            if (ballRigidBody.velocity.z >= CAN_RE_THROW_SPEED)
            {
                canthrow = false;

            }
        }


    }

    /// <summary>
    /// ボールの位置を初期化する
    /// </summary>
    private void ExecuteBallInitialize()
    {
        // Runs on press; it is ignored while throwing is locked.
        if (!canthrow)
        {
            return;
        }
        RocateInit();

        Debug.Log("ボール初期化");
    }

    /// <summary>
    /// Sets both the Transform and the Rigidbody pose so the physics body does not keep its old
    /// position. It also zeroes linear and angular velocity.
    /// </summary>
    public void RocateInit()
    {
        // ボールの座標を戻す
        ballTransform.position = BALL_START_POSITION;
        ballTransform.rotation = Quaternion.Euler(0, 0, 0);
        ballRigidBody.position = BALL_START_POSITION;
        ballRigidBody.rotation = Quaternion.Euler(0, 0, 0);
        ballRigidBody.velocity = Vector3.zero;
        ballRigidBody.angularVelocity = Vector3.zero;

    }

    /// <summary>
    /// ボールの位置を決める
    /// </summary>
    private void ExecuteSetBallPosition()
    {
        if (!canthrow)
        {
            return;
        }
        if (!throwflag)
        {
            // Records the drag origin in screen-centred coordinates on the first press frame only.
            prevMousePosition = Input.mousePosition;
            prevMousePosition.x -= Screen.width * 0.5f;
            prevMousePosition.y -= Screen.height * 0.5f;
            throwflag = true;
        }
        Vector3 currentMousePosition = Input.mousePosition;
        currentMousePosition.x -= Screen.width * 0.5f;
        currentMousePosition.y -= Screen.height * 0.5f;
        // Offset from the origin at 0.01 per pixel. The y value is then scaled by
        // HeightScrollPercentage and raised by 0.7. A 100-pixel upward drag at the default 0.4
        // gives y = 1 × 0.4 + 0.7 = 1.1.
        currentMousePosition = currentMousePosition - prevMousePosition;
        currentMousePosition *= 0.01f;
        currentMousePosition.y *= gameParameter.HeightScrollPercentage;
        currentMousePosition.y += 0.7f;
        
        SetThrowPosition(currentMousePosition);
    }

    /// <summary>
    /// ボールを投球する
    /// </summary>
    private void ExecuteThrowBall()
    {
        if(!canthrow)
        {
            return;
        }
        // The flick direction from the saved mouse samples, scaled by PlayerPower (default 150).
        Vector3 currentMousePosition = inputManager.GetFlickDirection();
        currentMousePosition *= gameParameter.PlayerPower;
        ThrowBall(currentMousePosition);
        // Cleared so the next press records a new drag origin.
        throwflag = false;
        
    }

    /// <summary>
    /// ボールを移動させるメソッド
    /// </summary>
    /// <param name="throwPosition"></param>
    public void SetThrowPosition(Vector3 throwPosition)
    {
        if (!canthrow)
        {
            return;
        }
        // ボールの位置をとる
        throwPosition.z = ballZValue;

        // Only the transform moves, with z forced to ballZValue so the ball stays on the aiming
        // plane.
        ballTransform.position = throwPosition;
    }

    /// <summary>
    /// ボールを投げるメソッド
    /// </summary>
    /// <param name="force"></param>
    private void ThrowBall(Vector3 force)
    {
        // On non-mobile platforms the forward component comes from z_pow_2, not from the flick.
        if (!Application.isMobilePlatform)
        {
            force.z = z_pow_2;
        }
        ballRigidBody.AddForce(force);
        Force = force;
        // Skills fire only when the throw's z force is at least CAN_RE_THROW_SPEED. Each slot runs
        // independently, in order 0, 1, 2, when it is set and SkillManager reports its flag.
        if (force.z >= CAN_RE_THROW_SPEED)
        { 
            // スキル発動
            if (skillMethod[0] != null && skillManager.GetSkillFrag(0))
            {
                skillMethod[0]();
                Debug.Log("skill 1");
            }

            if (skillMethod[1] != null && skillManager.GetSkillFrag(1))
            {
                skillMethod[1]();
                Debug.Log("skill 2");
            }

            if (skillMethod[2] != null && skillManager.GetSkillFrag(2))
            {
                skillMethod[2]();
                Debug.Log("skill 3");
            }
        }
    }

    /// <summary>
    /// 必殺技を発動する
    /// </summary>
    public void ActiveDeathBlow()
    {
        // Plays only with at least one credit. The credit drops on every call, including calls
        // that do not play.
        if (gameParameter.DeathBlowCredit >= 1)
        {
            deathBlow.Play();
        }
        gameParameter.DeathBlowCredit--;
    }

    public void CanThrowOn()
    {
        canthrow = true;
    }
    /// <summary>
    /// プレイヤーの扱うことができるボールのオブジェクトを追加する
    /// </summary>
    public void AddBall(GameObject ball)
    {
        ballObjList.Add(ball);
    }

    public void ClearBallList()
    {
        // Keeps the object named MainBall: it hides the named effect children and the
        // DeathBlowPlayer child, and restores DEFAULT_BALL_MASS. Every other listed ball is
        // destroyed. The list is then reset to selectedBallObj alone, which is why GameRuler calls
        // SetControllBallObj first.
        foreach (GameObject ball in ballObjList)
        {
            if (ball.name == "MainBall")
            {
                DeathBlowPlayer tDeath = ball.GetComponentInChildren<DeathBlowPlayer>(true);
                Transform[] childTransform = tDeath.GetComponentsInChildren<Transform>(true);

                foreach (Transform child in childTransform)
                {
                    if (child.name == "bachibachi" || child.name == "Spred" || child.name == "WildFire")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                ball.GetComponent<Rigidbody>().mass = DEFAULT_BALL_MASS;
                tDeath.gameObject.SetActive(false);
            }
            else
            {
                Destroy(ball);
            }
        }
        ballObjList.Clear();					// ボールのオブジェクトのリストのクリア
        ballObjList.Add(selectedBallObj);
    }

    /// <summary>
    /// オーバーヘッド,管理しているボールのリストを返す
    /// </summary>
    public List<GameObject> GetBallList()
    {
        // Returns the live list, so changes made by a caller affect what ClearBallList processes.
        return ballObjList;
    }
}
