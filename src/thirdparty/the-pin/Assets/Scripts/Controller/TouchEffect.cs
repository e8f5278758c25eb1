/*
 * Spawns the effect prefab under the pointer on every frame the left mouse button is held or, on
 * mobile, any touch is present.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour
{
    [SerializeField] GameObject vfx;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Demo();
    }

    void InstanceVFX(GameObject vfx) 
    {
        Vector3 mouse = Input.mousePosition;
        // ScreenToWorldPoint takes z as distance from the camera, so the effect appears 10 units
        // in front of it.
        mouse.z = 10;
        Instantiate(vfx, Camera.main.ScreenToWorldPoint(mouse), Quaternion.identity);
    }

    void Demo()
    {
        if (!Application.isMobilePlatform) 
        {
            if (Input.GetMouseButton(0)) 
            {
                InstanceVFX(vfx);
            }
        }
        else 
        {
            // Both branches take the position from Input.mousePosition, not from the touch itself.
            if (Input.touchCount > 0) 
            {
                InstanceVFX(vfx);
            }
        }
    }
}
