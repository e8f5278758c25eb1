/*
 * A death-blow effect object that hides itself at Start. Play takes consumptionPoint from the
 * linked HealthController and shows the object; Stop hides it.
 */
using UnityEngine;

public class DeathBlowPlayer : MonoBehaviour
{
    [SerializeField] private int consumptionPoint;     // この技を発動する時の消費値
    [SerializeField] private HealthController hpBar;
    string imagePath;
    private void Start()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 必殺技を発動する
    /// </summary>
    public void Play()
    {
        hpBar.AddHealth(-consumptionPoint);
        gameObject.SetActive(true);
        Debug.Log("必殺技発動");
    }

    public void Stop()
    { 
        gameObject.SetActive(false);
    }
}
