/*
 * At Start, wires the assigned button so a click loads the Title scene; ChangeScene can also be
 * called directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameStartButton : MonoBehaviour {

    [SerializeField]
    private Button gameStartButton;

	// Use this for initialization
	void Start () {

        gameStartButton.onClick.AddListener(ChangeScene);

	}

    public void ChangeScene()
    {
        SceneManager.LoadScene("Title");
    }
}
