using UnityEngine;
using UnityEngine.UI;

public class HealthController : MonoBehaviour
{
    /// Fields
    //-----------------------------------------------
    [SerializeField] Slider hpBar;                               // HPバー
    //-----------------------------------------------

    // Use this for initialization
    void Start()
    {
        // Start resets both to 100, overriding inspector values and any earlier SetMaxHP.
        hpBar.maxValue = 100.0f;
        hpBar.value = 100.0f;
    }

    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// 最大値を設定する
    /// </summary>
    /// <param name="maxHealth"></param>
    public void SetMaxHP(int maxHealth)
    {
        hpBar.maxValue = maxHealth;
    }

    /// <summary>
    /// MagicPointをプラスしたりマイナスしたりする処理
    /// </summary>
    /// <param name="value"></param>
    public bool AddHealth(int value)
    {
        // A cost larger than the current value is refused and nothing changes; for example, value
        // 20 with AddHealth(-30) returns false. Gains always succeed, though the Slider clamps to
        // maxValue.
        if(hpBar.value < -value)
        { 
            return false;
        }
        hpBar.value += value;
        return true;
    }

    /// <summary>
    /// MagicPointを受け取る
    /// </summary>
    /// <returns></returns>
    public float GetHPValue()
    {
        return hpBar.value;
    }

}
