/*
 * Shows a result panel at the end of a game. Write fills its two text fields, Open shows the panel
 * and its effect object, and the two buttons load the "Game" or "Title" scene. Start wires the
 * buttons and hides everything, so a panel opened before Start has run gets hidden again by it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ResultView : MonoBehaviour
{
    [SerializeField] Text column = null;
    [SerializeField] Text resultScore = null;
    [SerializeField] Button reStart = null;
    [SerializeField] Button quit = null;
    [SerializeField] GameObject effect = null;
    // Start is called before the first frame update
    void Start()
    {
        reStart.onClick.AddListener(ReStartGame);
        quit.onClick.AddListener(QuitGame);
        // Close never turns the effect off, so it stays active after the first Open.
        effect.SetActive(false);
        Close();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 結果Viewを開く
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
        effect.SetActive(true);
    }

    /// <summary>
    /// 結果Viewを閉じる
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 結果Viewの表示を切り替える
    /// </summary>
    public void Switch()
    {
        // Toggles only the panel itself and leaves the effect as it is.
        gameObject.SetActive(!gameObject.activeSelf);
    }

    /// <summary>
    /// リザルトテキストに文字を書き込む
    /// </summary>
    public void Write(string article,string result)
    {
        column.text = article;
        resultScore.text = result;
    }

    #region UIのボタンにアタッチする関数
    private void ReStartGame()
    {
        // Loading by name needs the scene listed in the build settings.
        SceneManager.LoadScene("Game");
    }

    private void QuitGame()
    {
        SceneManager.LoadScene("Title");
    }
    #endregion
}
