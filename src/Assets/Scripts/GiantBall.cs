using UnityEngine;

/// <summary>
/// Every method here has an empty body, so it adds no behaviour.
/// </summary>
public class GiantBall : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetGiant()
    {
    }
}
