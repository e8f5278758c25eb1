/*
 * Loads the scene named "rule" as soon as this object wakes.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameSettings : MonoBehaviour {

    private void Awake()
    {
        SceneManager.LoadScene("rule");
    }

    private void OnDestroy()
    {
    }

    private void Start() { }

    private void Update() { }
}
