/*
 * Hides its object once the frame time summed while it is active exceeds destoryTime seconds. The
 * counter never resets, so a re-enabled object hides again on its next frame.
 */
using UnityEngine;

public class DeferedDestoryObject : MonoBehaviour
{
    /// Fields
    //------------------------------------------
    [SerializeField]
    private int destoryTime = 0;
    float counter = 0;
    //------------------------------------------

    void Start()
    {

    }

    void Update()
    {
        counter += Time.deltaTime;
        if (counter > destoryTime)
        {
            gameObject.SetActive(false);
        }
    }
}
