/*
 * Tracks three on/off skill flags, charges each skill's cost from the health bar when its slot
 * button is pressed, and mirrors the flags onto every ball's effect objects each frame. Start
 * gives the controller one delegate per skill (0 giant, 1 split, 2 rapid fire) and binds the
 * viewer's three slots to the charging methods, so slot, flag, cost and delegate all share one
 * index. Update reads the flags against the controller's ball list, while the Switch and Off
 * methods let other code change the flags directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillManager : MonoBehaviour
{
    [SerializeField] private GameObject mainBall;
    [SerializeField] private BallController controller;
    [SerializeField] private SpritBall sprit;
    [SerializeField] private RapidFireBall rapidFire;
    [SerializeField] private GiantBall giant;
    [SerializeField] private GameObject cutin1;
    [SerializeField] private GameObject cutin2;
    [SerializeField] private GameObject cutin3;
    [SerializeField] private SkillViewer skillViewer;
    [SerializeField] private HealthController hpBar;
    /// <summary>
    /// Mass given to a ball's Rigidbody while skill 0 is on.
    /// </summary>
    private const float GIANT_BALL_MASS = 20.0f;

    //定数
    private int[] SKILL_COST = new int[] { 15, 20, 30 };

    //フィールド変数
    [SerializeField]private bool[] SkillOn = new bool[3] { false, false, false };

    /// <summary>
    /// Valid indices are 0 to 2; any other value throws from the array access.
    /// </summary>
    public bool GetSkillFrag(int nNo) 
    {
        return SkillOn[nNo];
    }

    // Start is called before the first frame update
    void Start()
    {
        // Clears any flags set in the Inspector so no skill starts active.
        SkillOn[0] = false;
        SkillOn[1] = false;
        SkillOn[2] = false;
        // SkillMethod渡す
        controller.SetSkillMethod(new BallController.SkillMethod(giant.SetGiant),0);
        controller.SetSkillMethod(new BallController.SkillMethod(sprit.SetSprit), 1);
        controller.SetSkillMethod(new BallController.SkillMethod(rapidFire.SetRapidFire), 2);

        //Buttonにスキル(フラグをON)をバインドする
        skillViewer.RegistrySlotCallbackMethod(SkillFragOn1,0);
        skillViewer.RegistrySlotCallbackMethod(SkillFragOn2,1);
        skillViewer.RegistrySlotCallbackMethod(SkillFragOn3,2);

    }

    // Update is called once per frame
    void Update()
    {
        List<GameObject> ballList = controller.GetBallList();
        foreach (GameObject gameObject in ballList) 
        {
            // Passing true also finds the DeathBlowPlayer and its children while they are
            // inactive, which they are whenever no flag is set.
            var trans = gameObject.GetComponentInChildren<DeathBlowPlayer>(true).GetComponentsInChildren<Transform>(true);
            foreach (var child in trans) {
                // Runs only while flag 0 is on, so this loop never turns this object off or sets
                // the mass back.
                if (SkillOn[0] && child.name == "bachibachi") 
                {
                    child.gameObject.SetActive(SkillOn[0]);
                    var ballRigidBody = gameObject.GetComponent<Rigidbody>();
                    ballRigidBody.mass = GIANT_BALL_MASS;
                }
                if (child.name == "Spred")
                {
                    child.gameObject.SetActive(SkillOn[1]);
                }
                if (child.name == "WildFire")
                {
                    child.gameObject.SetActive(SkillOn[2]);
                }
            }
            // The parent effect object shows while at least one flag is on; its children were
            // toggled one by one above.
            gameObject.GetComponentInChildren<DeathBlowPlayer>(true).
                gameObject.SetActive(SkillOn[0] || SkillOn[1] || SkillOn[2]);

        }
    }

    public void SwitchSkillFrag1() 
    {
        SkillOn[0] ^= true;
    }
    public void SwitchSkillFrag2()
    {
        SkillOn[1] ^= true;
    }
    public void SwitchSkillFrag3()
    {
        SkillOn[2] ^= true;
    }

    public void SkillFragOff() 
    {
        Debug.Log("スキルオフ");
        SkillOn[0] = false;
        SkillOn[1] = false;
        SkillOn[2] = false;
    }

    //Button
    private void SkillFragOn1() 
    {
        if (SkillOn[0] == false) 
        {
            // Charged only while the flag is off, and the flag takes whatever AddHealth returns
            // for a cost of 15, so pressing again while on costs nothing.
            SkillOn[0] = hpBar.AddHealth(-1 * SKILL_COST[0]);
        }
        // The cut-in shows on every press, whether or not the charge happened.
        cutin1.SetActive(true);
    }
    private void SkillFragOn2()
    {
        if (SkillOn[1] == false) 
        {
            SkillOn[1] = hpBar.AddHealth(-1 * SKILL_COST[1]);
        }
        cutin2.SetActive(true);
    }
    private void SkillFragOn3()
    {
        if (SkillOn[2] == false) 
        {
            SkillOn[2] = hpBar.AddHealth(-1 * SKILL_COST[2]);
        }
        cutin3.SetActive(true);
    }
    public int GetSkillCost(int id) 
    {
        return SKILL_COST[id];
    }
}
