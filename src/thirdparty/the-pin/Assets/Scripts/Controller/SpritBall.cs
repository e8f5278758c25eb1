/*
 * Spawns two extra balls beside the ball the player currently controls and pushes them with the
 * controller's current force. The controlled ball is read again from the controller every frame,
 * so SetSprit, which the skill manager registers as skill 1, uses the latest selection.
 */
using UnityEngine;

public class SpritBall : MonoBehaviour
{
    //定数
    private const float SPRIT_BALL_SPACE = 1.5F;

    //フィールド変数
    [SerializeField] private BallController ballController;
    private GameObject controllBallObj;
    [SerializeField] private GameObject mainBall;
    [SerializeField] private GameObject BallPrefab;

    // Start is called before the first frame update
    void Start()
    {
        //プレイヤが操作しているボールのオブジェクトを取得する
        controllBallObj = ballController.selectedBallObj;
    }

    // Update is called once per frame
    void Update()
    {
        //プレイヤが操作しているボールのオブジェクトを取得する
        controllBallObj = ballController.selectedBallObj;
    }

    public void SetSprit() 
    {
        //力を取得する
        Vector3 force = ballController.GetForce();

        //ボールの位置をもとに二つ新しいボールを作る
        Vector3 spritBallTrans = controllBallObj.transform.position;
        
        // The first copy sits 1.5 units along +x, and subtracting twice that puts the second 1.5
        // units along -x; a ball at x 0 gives copies at 1.5 and -1.5.
        spritBallTrans.x = spritBallTrans.x + SPRIT_BALL_SPACE;
        GameObject leftBall = Instantiate(BallPrefab);
        Transform leftBallTrans = leftBall.GetComponent<Transform>();
        leftBallTrans.position = spritBallTrans;
        
        spritBallTrans.x = spritBallTrans.x - (SPRIT_BALL_SPACE * 2.0f);
        GameObject rightBall = Instantiate(BallPrefab);
        Transform rightBallTrans = rightBall.GetComponent<Transform>();
        rightBallTrans.position = spritBallTrans;

        //作ったボールに力を加える
        leftBall.GetComponent<Rigidbody>().AddForce(force);
        rightBall.GetComponent<Rigidbody>().AddForce(force);

        // Hands both copies to the controller.
        ballController.AddBall(leftBall);
        ballController.AddBall(rightBall);
    }
}
