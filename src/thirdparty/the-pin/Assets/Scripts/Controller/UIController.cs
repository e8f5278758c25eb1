/*
 * Binds the HUD buttons, then every frame redraws round, combo, score and the strike and spare
 * marks from fields that other code sets through the Set methods. The setters only store values,
 * so a change shows on the next Update. ShowResult opens the result view and passes it both
 * strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    [SerializeField] private ResultView resultView;

    [SerializeField] private Button menuOpenButton;
    [SerializeField] private Button activeDeathblowButton;
    [SerializeField] private Button gatterOnOffButton;
    [SerializeField] private Button helperButton;
    [SerializeField] private Button showScoreBoardButton;

    [SerializeField] private Image strike;
    [SerializeField] private bool bstrike = false;
    [SerializeField] private Image spare;
    [SerializeField] private bool bspare = false;

    [SerializeField] private Text roundView;
    [SerializeField] private Text combo;
    private int ncombo = 0;
    [SerializeField] private Text score;

    [SerializeField] private GameParameter gameParameter;
    [SerializeField] private OptionController optionController;
    [SerializeField] private BallController ballController;
    [SerializeField] private GameObject gatterLane;
    [SerializeField] private bool gatterOnOff;
    [SerializeField] private bool helperOnOff;

    // Start is called before the first frame update
    void Start()
    {
        //オプションボタンのボタンに表示展開メソッド
        menuOpenButton.onClick.AddListener(optionController.ShowWidget);
        //バレットのボタンにアクティブ展開メソッド
        activeDeathblowButton.onClick.AddListener(ballController.ActiveDeathBlow);
        //スコアボードに表示のメソッドを展開
        showScoreBoardButton.onClick.AddListener(optionController.ShowWidget);
        //ヘルパーに表示メソッドを展開
        helperButton.onClick.AddListener(optionController.ShowWidget);
        // Each press of this button flips the gutter lane on or off.
        gatterOnOffButton.onClick.AddListener(ControlGatterLane);

        // Flipped here and flipped back inside ControlGatterLane, so the Inspector value survives
        // and the lane's active state is set to match it: true becomes false, then true again, and
        // the lane is shown.
        gatterOnOff ^= true;
        ControlGatterLane();

    }

    // Update is called once per frame
    void Update()
    {
        strike.gameObject.SetActive(bstrike);
        spare.gameObject.SetActive(bspare);

        // GameRound counts from zero, so round 0 shows as Round1.
        roundView.text = "Round" + (gameParameter.GameRound + 1);

        // A combo of zero or less clears the text.
        if (ncombo > 0)
        {
            combo.text = ncombo + " Combo";
        }
        else
        {
            combo.text = string.Empty;
        }

        score.text = "UserScore : " + gameParameter.UserScore;

    }

    private void ControlGatterLane() 
    {
        gatterOnOff ^= true;
        gatterLane.SetActive(gatterOnOff);
    }

    public void SetCombo(int nCom)
    {
        ncombo = nCom;
    }

    public void SetDrawStrike(bool b) 
    {
        bstrike = b;
    }

    public void SetDrawSpare(bool b) 
    {
        bspare = b;
    }

    public void ShowResult(string result, string scoreResult) 
    {
        resultView.Open();
        resultView.Write(result, scoreResult);
    }
}
