using UnityEngine;

[ExecuteInEditMode]
public class PlayerPreviewCameraScaler : MonoBehaviour
{
    private Camera _camera;
    
    private void Update()
    {
        if (_camera == null)
        {
            _camera = GetComponent<Camera>();
        }
        
        /*
         * Masking does not work for some reason, so instead this script resizes the camera to match the masked area.
         */

        Vector2 resolution = new Vector2(Screen.width, Screen.height);
        // For 1920x1080 this gives width 0.5625 at x 0.4375, pinned to the right edge. On tall
        // screens it clamps to full width.
        float heightScale = Mathf.Clamp01(resolution.y / resolution.x);
        _camera.rect = new Rect(Mathf.Clamp01(1 - heightScale), 0, heightScale, 1);
    }
}
