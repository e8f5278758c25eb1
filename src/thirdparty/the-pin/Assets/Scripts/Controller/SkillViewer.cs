using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

//画像をボタンで押せるようにして
//ボタンが押されたらスキルマネージャにフラグがONになる
public class SkillViewer : MonoBehaviour
{

    //フィールド変数
    private int importSlotNumber;
    [SerializeField] SkillManager skillManager;

    /// <summary>
    /// 元画像
    /// </summary>
    [SerializeField] Button[] slots = new Button[3];
    [SerializeField] Text[] mpView = new Text[3];


    // Start is called before the first frame update
    void Start()
    {
        //スロットの数を一旦初期化
        for (int i = 0; i < 3; i++)
        {
            // Every slot starts hidden and is shown by SetTexture only once it gets an icon.
            slots[i].gameObject.SetActive(false);
        }

        // With index -1 each icon takes the next free slot in call order, so these land in slots
        // 0, 1 and 2; the costs below follow that order.
        ChangeImage("Model/Tex/icon_kyodaika", -1);
        ChangeImage("Model/Tex/icon_spread", -1);
        ChangeImage("Model/Tex/icon_rapid", -1);

        //コスト設定
        mpView[0].text = "15";
        mpView[1].text = "20";
        mpView[2].text = "30";
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //画像入れ替えメソッド
    public void ChangeImage(string path, int index = -1)
    {
        // Only -1 or 0..2 are expected; 3 and above leave every slot untouched.
        if (index >= 3)
        {
            return;
        }

        //引数の画像取得
        Texture2D changeImage = Resources.Load(path) as Texture2D;

        if (index != -1)
        {
            SetTexture(changeImage, index);
        }
        else
        {
            //カウンタ変数を画像グリッドの数を上限にする
            if (this.importSlotNumber >= 3)
            {
                return;
            }

            SetTexture(changeImage, importSlotNumber);
        }
        // The counter also advances after an explicit index, so a later -1 call lands one slot
        // further on.
        importSlotNumber++;
    }

    /// <summary>
    /// ボタンに画像を挿入する<para>(Button,Image preserveAspect,method input)</para>
    /// </summary>
    /// <param name="texture">Button has Image and insert</param>
    /// <param name="index">index of Button</param>
    private void SetTexture(Texture2D texture, int index)
    {
        // The sprite covers the whole texture, with its pivot at the bottom-left corner.
        slots[index].image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        //画像が表示される
        slots[index].gameObject.SetActive(true);
    }

    /// <summary>
    /// Listeners accumulate, so registering the same slot twice makes one click run both.
    /// </summary>
    public void RegistrySlotCallbackMethod(UnityAction slotEvent, int index) 
    {
        slots[index].onClick.AddListener(slotEvent);
    }
}
