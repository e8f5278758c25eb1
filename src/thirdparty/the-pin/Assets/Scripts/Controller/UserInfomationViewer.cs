/*
 * Shows a stage banner with the round number and the count of standing pins for three seconds at a
 * time, then hides itself. Start registers Close with the input manager and hides the panel, so it
 * stays hidden until Open is called, as the start-up camera move does.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfomationViewer : MonoBehaviour
{

    [SerializeField] InputManager inputManager;
    [SerializeField] GameParameter gameParameter;
    [SerializeField] pinSpawner pinSpawner;
    [SerializeField] Text mainColumn;
    [SerializeField] Text mainArticle;

    private const int showTime = 3;
    private float currentTime = 0;

    // Start is called before the first frame update
    void Start()
    {
        inputManager.SetExecInputInfomationWidget(Close);
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //通常の表示 テキストをいれ、ゲームオブジェクトを表示し続ける
        if (!WriteColumn()) 
        {
            // Unity runs Update only while the object is active, so Switch here always hides it;
            // this happens once all rounds are played.
            Switch();
            currentTime = 0;
            return;
        }

        //アクティブのときのみ実行される
        currentTime += Time.deltaTime;
        // The timer counts only active time; after more than 3 seconds the banner hides and the
        // timer restarts.
        if (currentTime > showTime)
        {
            Switch();
            currentTime = 0;
        }
    }

    private bool WriteColumn() 
    {
        // No banner once the round count reaches the maximum.
        if (gameParameter.GameRound >= gameParameter.MaxGameRound) 
        {
            return false;
        }

        //テキストにStateの数値情報を入れる
        //表示テキスト
        mainColumn.text = "Stage " + (gameParameter.GameRound + 1);
        mainArticle.text = pinSpawner.GetStandPins() + "ピン";
        return true;
    }


    // 以下スクリプトと依存関係のないメソッド

    public void Open() 
    {
        this.gameObject.SetActive(true);
    }

    public void Close() 
    {
        this.gameObject.SetActive(false);
    }

    public void Switch() 
    {
        this.gameObject.SetActive(!this.gameObject.activeSelf);
    }
}
