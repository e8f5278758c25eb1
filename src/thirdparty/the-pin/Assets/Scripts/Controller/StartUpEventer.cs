/*
 * Plays an opening camera move with the ball controller disabled, then shows the information
 * panel, re-enables the controller and removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartUpEventer : MonoBehaviour
{
    [SerializeField] Camera mainCamera;
    [SerializeField] Vector3 startPosition;
    [SerializeField] Vector3 endPosition;

    [SerializeField] UserInfomationViewer infoView;
    [SerializeField] BallController ballController;

    private float frame = 0;

    // Start is called before the first frame update
    void Start()
    {
        //ボールを召喚させないように
        ballController.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // At 0.4 per second the interpolation reaches 1 after about 2.5 seconds.
        frame += Time.deltaTime * 0.4f;
        mainCamera.transform.position = Vector3.Lerp(startPosition, endPosition, frame);
        if (frame >= 1) {
            infoView.Open();
            // Destroy takes effect after this frame, so the next line still runs.
            Destroy(this.gameObject);
            ballController.gameObject.SetActive(true);
        }
    }
}
