using UnityEngine;

public class UserHelper : MonoBehaviour
{
    /// <summary>
    /// Start sets UserHelperPower to 100 along z, with x and y zero.
    /// </summary>
    [SerializeField] GameParameter gameParameter;
    // Start is called before the first frame update
    void Start()
    {
        //ユーザーに発射する球を助言する方法
        //力の強さがバラバラなので力の強さはみたにくくなるよ
        //今回は完成した後の拡張性を見越して力の強さを数値で表記してるから
        gameParameter.UserHelperPower = new Vector3(0.0f,0.0f,100.0f);
    }

    // Update is called once per frame
    void Update()
    {   
    }
}
