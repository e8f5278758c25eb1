/*
 * At startup, hooks two UI buttons to scene loads: one loads the scene named Game and the other
 * the scene named rule. Each name must match a scene in the build settings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneSelecter : MonoBehaviour {

    //シーン遷移をするためのボタン
    [SerializeField]
    private Button toGameScene;
    [SerializeField]
    private Button toDesciptor;
	// Use this for initialization
	void Start () {
        //ボタンごとにメソッド登録
        toGameScene.onClick.AddListener(ToGameScene);
        toDesciptor.onClick.AddListener(ToDescriptor);
    }

    //ゲームに進む
    public void ToGameScene()
    {
        SceneManager.LoadScene("Game");
    }
    //ルール説明に進む
    public void ToDescriptor()
    {
        SceneManager.LoadScene("rule");
    }
}
