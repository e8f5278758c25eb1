using UnityEngine;

/// <summary>
/// Attaching this component changes nothing at runtime; both callbacks are empty.
/// </summary>
public class SkillObserver : MonoBehaviour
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
