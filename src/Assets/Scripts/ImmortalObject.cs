/*
 * Keeps its object alive across scene loads with DontDestroyOnLoad.
 */
using UnityEngine;

public class ImmortalObject : MonoBehaviour
{
     void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    void OnDestroy()
    {
        Destroy(gameObject);
    }
}
