using UnityEngine;

/// <summary>
/// Turns this object toward either its point's camera or the main camera, squashing the vertical
/// part by offsetY.
/// </summary>
public class TextFaceCamera : MonoBehaviour
{

    public GameObject pointCamera;

    public bool isFactToMainCamera;

    public float offsetY = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        // Looks for a Camera, switched on or not, among the children of the grandparent, so this
        // object must sit two levels below the point.
        if(pointCamera==null && !isFactToMainCamera)
        pointCamera = transform.parent.parent.transform.GetComponentInChildren<Camera>(true).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isFactToMainCamera)
        {
            if(pointCamera==null)
                pointCamera = gameObject.transform.parent.parent.GetComponentInChildren<Camera>(true).gameObject;
            
            
          if( pointCamera.activeSelf)
          {
            Vector3 playerToCamera = pointCamera.transform.position-gameObject.transform.position;
                // Negated because text facing a camera must point its forward axis away from it.
                Vector3 forward = new Vector3(playerToCamera.x, playerToCamera.y * offsetY, playerToCamera.z).normalized * -1;
                gameObject.transform.forward = forward;
          }
        }
        else
        {
            // Camera.main is read every frame and needs a camera tagged MainCamera.
            if( Camera.main.gameObject.activeSelf)
            {
                Vector3 playerToCamera = Camera.main.transform.position-gameObject.transform.position;
                Vector3 forward = new Vector3(playerToCamera.x, playerToCamera.y * offsetY, playerToCamera.z).normalized * -1;
                gameObject.transform.forward = forward;
            }
        }
        
        
    }
}
