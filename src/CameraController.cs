using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject cameraTarget; // target that camera will follow
    
	public GameObject player;

    public float smoothTime = 0.1f;
    public bool cameraFollowX = true;
    public bool cameraFollowY = true;     // toggle if the camera should follow the target on Y, useful for avoiding camera movement when target is jumping and falling
    public bool cameraFollowHeight = true;
    public float cameraHeight = 2.5f;

    private Vector2 velocity;
    /// <summary>
    /// Offsets of 0.5 units or less are ignored, so the camera only moves once the target drifts
    /// further than that.
    /// </summary>
    private float threshold = 0.5f; // used to avoid jitter, when the player is too close to camera
    private float fraction = 0.7f; //this is used as a ratio between target and camera
    
    private Transform thisTransform;
    private Transform cameraTargetTransform;
   
    void Start()
    {
        // to improve performance and avoid repeated calls to the transform property under Update, later on we rename
        // the transform component of the camera and the target to avoid confusion.
        thisTransform = transform;
        cameraTargetTransform = cameraTarget.transform;
    }

    void Update()
    {
		// Scrolls up at the shared "speedpref" rate, the same value Thremovement moves the car by.
		// If the key is unset, GetFloat returns 0 and nothing scrolls.
		transform.Translate(Vector2.up * PlayerPrefs.GetFloat("speedpref") 
			 * Time.deltaTime);
        if (cameraFollowX)
        {
            // apply over the threshold to the local x position
            if (Mathf.Abs(cameraTarget.transform.position.x - thisTransform.position.x) > threshold)
            {
                // New x keeps 0.7 of the camera's offset from the target x. Example: target 2 and camera 1 give
                // 2 - 0.7 = 1.3.
                transform.position = new Vector3(cameraTarget.transform.position.x - (cameraTarget.transform.position.x - transform.position.x) * fraction,
                                                                           transform.position.y, transform.position.z);
            }
        }

        if (cameraFollowY)
        {
            // apply over the threshold to the local y position
            if (Mathf.Abs(cameraTarget.transform.position.y - thisTransform.position.y) > threshold)
            {
                transform.position = new Vector3(transform.position.x,
                                                 cameraTarget.transform.position.y - (cameraTarget.transform.position.y - transform.position.y) * fraction, transform.position.z);
            }
        }
    }
}
