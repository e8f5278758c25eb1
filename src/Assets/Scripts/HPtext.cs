/*
 * Shows the linked HealthController value as "MP:" plus that value truncated to an int. Start sets
 * the text once and Update refreshes it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPtext : MonoBehaviour
{
    [SerializeField]
    private HealthController health;
    private Text myText;

    Button button;
    // Use this for initialization
    void Start()
    {
         myText = GetComponent<Text>();
      myText.text = "MP:" + (int)health.GetHPValue();
        
    }

    void Update()
    {
        myText.text = "MP:" + (int)health.GetHPValue();
    }

    void test()
    {

    }
 
}
