using UnityEngine;

/// <summary>
/// Turns 1 degree per frame around local y, so speed follows frame rate: 60 fps gives 60 degrees
/// per second.
/// </summary>
public class RotateViewer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        //y軸を基準にオブジェクトを回転
        this.transform.Rotate(new Vector3(0, 1, 0));
    }
}
