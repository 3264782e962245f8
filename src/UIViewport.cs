/*
 * Each frame fits this camera's viewport to the screen-space box between two marker transforms
 * seen by a source camera, and scales its orthographic size by the box height. It disables the
 * camera while the top-left marker is inactive.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1.0f;

    private Camera mCam;

    void Start ()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            if (topLeft.gameObject.activeInHierarchy)
            {
                Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

                // Viewport rects run 0 to 1 with y up: on a 1000x500 screen, tl at (100,400) and
                // br at (300,100) give x 0.1, y 0.2, width 0.2, height 0.6.
                Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
                    (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

                float size = fullSize * rect.height;

                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != size) mCam.orthographicSize = size;
                mCam.enabled = true;
            }
            else mCam.enabled = false;
        }
    }
}
