using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Attaching this component changes nothing at runtime; both callbacks are empty.
/// </summary>
public class SkillSelector : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
