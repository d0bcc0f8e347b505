/*
 * Just before the camera tagged PlayerCamera renders, turns this object about its vertical axis to
 * face that camera, keeping it upright.
 */
using UnityEngine;

public class UILookAtCamera : MonoBehaviour
{
    private void OnEnable()
    {
        // The subscription added here is removed in OnDisable, so a disabled or destroyed object
        // is no longer called back.
        Camera.onPreRender += Camera_OnPreRender;
    }

    private void OnDisable()
    {
        Camera.onPreRender -= Camera_OnPreRender;
    }

    private void Camera_OnPreRender(Camera camera)
    {
        if (camera == null || camera.CompareTag("PlayerCamera") == false)
        {
            return;
        }

        // Only the height difference is kept, so subtracting it gives the camera position brought
        // down to this object's height. With the object at (0,0,0) and the camera at (3,5,4), the
        // look target is (3,0,4).
        Vector3 camForward = (camera.transform.position - transform.position);
        camForward.x = 0f;
        camForward.z = 0f;
        transform.LookAt(camera.transform.position - camForward);
    }
}
