/*
 * Plays an opening camera move while ball control is disabled, then opens the info banner, removes
 * itself and re-enables the ball controller.
 */
using UnityEngine;

public class StartUpEventer : MonoBehaviour
{
    [SerializeField] private Camera mainCamera;
    [SerializeField] private Vector3 startPosition;
    [SerializeField] private Vector3 endPosition;
    [SerializeField] private UserInfomationViewer infoView;
    [SerializeField] private BallController ballController;

    private float frame = 0.0f;


    // Start is called before the first frame update
    void Start()
    {
        ballController.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Progress grows by 0.4 per second, so the move lasts 2.5 seconds; Lerp clamps values past
        // 1, which leaves the camera exactly at endPosition.
        frame += Time.deltaTime * 0.4f;
        mainCamera.transform.position = Vector3.Lerp(startPosition, endPosition, frame);

        if (frame >= 1)
        {
            infoView.Open();
            Destroy(this.gameObject);
            ballController.gameObject.SetActive(true);
        }
    }

 


}
