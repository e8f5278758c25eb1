/*
 * Routes player input through a platform component chosen in the inspector. Awake adds a PCInput
 * or a MobileInput to this object, and other components then register callbacks on that
 * component's delegate fields. Awake also registers saving mouse positions into VectorSaver and
 * resetting VectorSaver. GetFlickDirection later turns those saved samples into a throw direction.
 * The setters find the component with GetComponent, so they need Awake to have run.
 */
using UnityEngine;

/// <summary>
/// ユーザーの入力を汎用的にし、PCに依存しないようにするクラス
/// </summary>
public class InputManager : MonoBehaviour
{
    /// <summary>
    /// Callback type used for every registered input action.
    /// </summary>
    public delegate void InputMethod();
    public delegate void InputMethodFromForce(Vector3 force);
    /// <summary>
    /// Selects which input component Awake adds.
    /// </summary>
    enum InputType
    {
        PC_INPUT,
        MOBILE_INPUT
    }

    /// <summary>
    /// クライアント側でどの機種のinput処理にするかを指定するフィールド
    /// </summary>
    [SerializeField] InputType type;
    /// <summary>
    /// 指定して挿入したinput機能のMonoBehaviourを入れておくフィールド
    /// エディタ側にでるフィールドではない
    /// </summary>
    MonoBehaviour input;
    /// <summary>
    /// マウスの位置のデータを保存するクラス
    /// </summary>
    [SerializeField] VectorSaver vectorSaver;

    /// <summary>
    /// inputObjectを生成
    /// </summary>
    void Awake()
    {
        if (type == InputType.PC_INPUT)
        {
            // The added component is also kept in input, but the setters fetch it again with
            // GetComponent.
            input = gameObject.AddComponent<PCInput>();
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            input = gameObject.AddComponent<MobileInput>();
        }
        Debug.Log("inputObjectを生成しました。");
        // Registered during Awake itself, while other components register their callbacks later,
        // in their own Start.
        SetExecInputMouseSave(SaveMousePosition);
        SetExecInputInitMouseData(vectorSaver.InitVectorList);
    }

    void FixedUpdate()
    {

    }
    void SaveMousePosition()
    {
        // x is scaled by 0.15 before saving, so a pointer at x = 200 is stored as 30 while y is
        // unchanged. This weights horizontal position less than vertical in the direction
        // VectorSaver derives.
        Vector3 mousePos = Input.mousePosition;
        mousePos.x *= 0.15f;
        vectorSaver.SavePosition(mousePos);
    }
    /// <summary>
    /// ボールを発射する方向を求めるメソッド
    /// </summary>
    /// <returns>発射する方向ベクトル</returns>
    public Vector3 GetFlickDirection()
    {
        // Swaps y and z, so screen vertical becomes the throw's forward z. For example, (3, 40, 0)
        // returns (3, 0, 40).
        Vector3 mousePos = vectorSaver.GetDirection();
        float z = mousePos.y;
        mousePos.y = mousePos.z;
        mousePos.z = z;
        return mousePos;
    }

    #region SetExecInput
    /// <summary>
    /// マウスを押し続けた時に実行される関数を設定する関数
    /// </summary>
    /// <param name="method"></param>
    public void SetExecInputPressMethod(InputMethod method)
    {
        // Each setter assigns a wrapper lambda rather than adding one, so registering twice keeps
        // only the latest method. The wrapper calls method only when the input fires.
        if (type == InputType.PC_INPUT)
        {
            // GetComponent returns null if Awake has not added the component, and the assignment
            // then throws NullReferenceException.
            PCInput pcInput = GetComponent<PCInput>();
            pcInput.inputPress = () => { method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            MobileInput mobileInput = GetComponent<MobileInput>();
            mobileInput.inputPress = () => { method(); };
        }
        // Logged after the assignment on either platform.
        Debug.Log("Callback SetExecInputPressMethod");
    }

    /// <summary>
    /// マウスをクリックした時に実行される関数を設定する関数
    /// </summary>
    /// <param name="method"></param>
    public void SetExecInputDownMethod(InputMethod method)
    {
        if (type == InputType.PC_INPUT)
        {
            PCInput pcInput = GetComponent<PCInput>();
            pcInput.inputDown = () => { method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            MobileInput mobileInput = GetComponent<MobileInput>();
            mobileInput.inputDown = () => { method(); };
        }
        Debug.Log("Callback SetExecInputDownMethod");
    }

    /// <summary>
    /// マウスをリリースした時に実行される関数を設定する関数
    /// </summary>
    /// <param name="method"></param>
    public void SetExecInputReleaseMethod(InputMethod method)
    {
        if (type == InputType.PC_INPUT)
        {
            PCInput pcInput = GetComponent<PCInput>();
            pcInput.inputRelease = () => { method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            MobileInput mobileInput = GetComponent<MobileInput>();
            mobileInput.inputRelease = () => { method(); };
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }

    /// <summary>
    /// 必殺技の入力処理を実行する関数を設定する関数
    /// </summary>
    /// <param name="method"></param>
    public void SetExecInputDeathBlowMethod(InputMethod method)
    {
        // Registers the handler for the death-blow input.
        if (type == InputType.PC_INPUT)
        {
            PCInput pcInput = GetComponent<PCInput>();
            pcInput.inputDeathBlow = () => { method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            MobileInput mobileInput = GetComponent<MobileInput>();
            mobileInput.inputDeathBlow = () => { method(); };
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }

    /// <summary>
    /// オプションウィンドウを開く入力処理を実行する関数を設定する関数
    /// </summary>
    /// <param name="method"></param>
    public void SetExecInputOpenOptionWindow(InputMethod method)
    {
        // Registers the handler for the option-window input.
        if (type == InputType.PC_INPUT)
        {
            PCInput pcInput = GetComponent<PCInput>();
            pcInput.inputOpenOptionWindow = () => { method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            MobileInput mobileInput = GetComponent<MobileInput>();
            mobileInput.inputOpenOptionWindow = () => { method(); };
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }

    /// <summary>
    /// マウスの位置を保存する関数を入れるメソッド
    /// </summary>
    /// <param name="method"></param>
    public void SetExecInputMouseSave(InputMethod method)
    {
        // Bound to SaveMousePosition in Awake.
        if (type == InputType.PC_INPUT)
        {
            PCInput pcInput = GetComponent<PCInput>();
            pcInput.inputMouseSave = () => { method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            MobileInput mobileInput = GetComponent<MobileInput>();
            mobileInput.inputMouseSave = () => { method(); };
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }
    /// <summary>
    /// マウスの位置を保存しているクラスの情報初期化を実行する関数を設定する関数
    /// </summary>
    /// <param name="method"></param>
    public void SetExecInputInitMouseData(InputMethod method)
    {
        // Bound to vectorSaver.InitVectorList in Awake, letting the input component reset the
        // saved samples.
        if (type == InputType.PC_INPUT)
        {
            PCInput pcInput = GetComponent<PCInput>();
            pcInput.inputInitMouseData = () => { method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            MobileInput mobileInput = GetComponent<MobileInput>();
            mobileInput.inputInitMouseData = () => { method(); };
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }
    /// <summary>
    /// ミッションウィジェットのボタンの入力に対するメソッドを設定する
    /// </summary>
    /// <param name="method">入れるメソッド</param>
    public void SetExecInputMissionWidgetButton(InputMethod method)
    {
        // Registers the handler for the mission widget button.
        if (type == InputType.PC_INPUT)
        {
            PCInput pcInput = GetComponent<PCInput>();
            pcInput.inputMissionButton = () => { method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            MobileInput mobileInput = GetComponent<MobileInput>();
            mobileInput.inputMissionButton = () => { method(); };
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }
    /// <summary>
    /// 情報ウィジェットのマウスの入力に対するメソッドを設定する
    /// </summary>
    /// <param name="method">入れるメソッド</param>
    public void SetExecInputInfomationWidget(InputMethod method)
    {
        // Registers the handler for the information widget input.
        if (type == InputType.PC_INPUT)
        {
            PCInput pcInput = GetComponent<PCInput>();
            pcInput.inputInfoButton = () => { method(); };
        }
        else if (type == InputType.MOBILE_INPUT)
        {
            MobileInput mobileInput = GetComponent<MobileInput>();
            mobileInput.inputInfoButton = () => { method(); };
        }
        Debug.Log("Callback SetExecInputReleaseMethod");
    }
    #endregion

}
