using UnityEngine;

public class gatterSafe : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// ゲートセーフの横幅でセットする
    /// </summary>
    /// <param name="fWidth"></param>
    public void SetGatterSafePos(float fWidth)
    {
        // Only active children are found. "Left" and "Right" go to world x of minus and plus half
        // the width, keeping y and z; fWidth 4 gives -2 and 2.
        Transform[] m_PosList = GetComponentsInChildren<Transform>();

        foreach (Transform pos in m_PosList)
        {
			if (pos.name == "Left")
			{
				pos.position = new Vector3(-fWidth*0.5f, pos.position.y, pos.position.z);

			}
			if (pos.name == "Right")
			{
				pos.position = new Vector3(fWidth * 0.5f, pos.position.y, pos.position.z);
			}
        }

    }

}
