/*
 * Each LateUpdate, fits this camera's viewport rect and orthographic size to the on-screen box
 * between two world transforms, as seen by a source camera. Start caches the camera and falls back
 * to Camera.main.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1.0f;

    Camera mCam;

    void Start ()
    {
        mCam = GetComponent<Camera>();
        
        // Use the main camera if none was specified
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen y grows upward, so bottom-right gives the rect's y. With tl (100,500) and br
            // (300,200) on a 1000×1000 screen, the rect is (0.1, 0.2, 0.2, 0.3).
            Rect rect = new Rect( tl.x / Screen.width,br.y / Screen.height,(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
            // With fullSize 1 and a height of 0.3, the size is 0.3.
            float size = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
