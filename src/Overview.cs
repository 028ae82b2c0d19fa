/*
 * Moves an overview camera rig each frame toward a chosen subject, or toward the world origin when
 * none is set. The rig root follows the target's position. The child camera eases its rotation to
 * face the target, eases its position to target plus offset, and steps its focal length toward
 * zoomValue. Position and rotation easing use unscaled time, so it ignores timeScale, but the zoom
 * does not.
 */
using UnityEngine;

public class Overview : MonoBehaviour
{
    //REFERENCES
    public Camera                   overviewCamera;

    //VARIABLES
    public bool                     isOverviewAvailable;

    public Subject                  spotlight;

    public Vector3                  defaultPosition;
    public Vector3                  defaultOffset;
    public float                    zoomValue;

    //HIDDEN VARIABLES
    public static Overview          instance;

    //METHODS
    //INIT
    private void Awake()
    {
        GetReferences();
    }
    private void Start()
    {
        Init();
    }
    private void GetReferences()
    {
        instance = this;

        // GetComponentInChildren also checks this object itself, so the first Camera found on the
        // rig is used.
        overviewCamera = GetComponentInChildren<Camera>();
    }
    private void Init()
    {

    }

    //UPDATE
    private void LateUpdate()
    {
        // ReturnToDefaultPosition runs before Spotlight, so with no subject it chases the value
        // Spotlight left last frame: the inspector value on the first frame, the origin after
        // that.
        ReturnToDefaultPosition();

        Spotlight();

        Zooming();
    }

    private void ReturnToDefaultPosition()
    {
        if (spotlight) { defaultPosition = spotlight.transform.position; }
        // The Lerp factor is the frame time, e.g. about 0.017 at 60 fps, so each frame covers
        // under 2% of the remaining gap and eases in without quite arriving.
        transform.position = Vector3.Lerp(transform.position, defaultPosition, Time.unscaledDeltaTime);
    }
    private void Spotlight()
    {
        if (spotlight)
        {
            defaultPosition = spotlight.transform.position;
            defaultOffset = spotlight.overviewOffset;
        }
        else
        {
            defaultPosition = Vector3.zero;
            defaultOffset = new Vector3(0, 40, 0);
        }

        Quaternion targetRotation = Quaternion.LookRotation(defaultPosition - overviewCamera.transform.position);
        overviewCamera.transform.rotation = Quaternion.Lerp(overviewCamera.transform.rotation, targetRotation, Time.unscaledDeltaTime);
        overviewCamera.transform.position = Vector3.Lerp(overviewCamera.transform.position, defaultPosition + defaultOffset, Time.unscaledDeltaTime);
    }
    public void Zooming()
    {
        if (overviewCamera.focalLength == zoomValue) { return; }
        
        // Uses scaled time, so at the startup timeScale of 50 the focal length moves at about 2500
        // per real second instead of 50.
        overviewCamera.focalLength = Mathf.MoveTowards(overviewCamera.focalLength, zoomValue, 50 * Time.deltaTime);
    }
}
