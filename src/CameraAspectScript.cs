/*
 * Fits an orthographic camera to a fixed 3.3-unit world width and moves its parent holder to the
 * origin at z -10.
 */
using UnityEngine;

public class CameraAspectScript : MonoBehaviour {
    private Camera camera;
    private Transform cameraHolderTransform;

    private void Awake() {
        camera = gameObject.GetComponent<Camera>();
        cameraHolderTransform = gameObject.GetComponent<Transform>().parent.GetComponent<Transform>();
        SetStandardCameraSettings();        
    }

    public void SetStandardCameraSettings() {
        cameraHolderTransform.position = new Vector3(0,0,-10);
        float WIDTH = 3.3f;
        float aspect = camera.aspect;

        // At aspects up to 0.5625 the visible width stays 3.3 units, because size = 1.65 / aspect.
        // Wider screens keep size 1.65 / 0.5625 ≈ 2.93 and show more width.
        if (aspect > 0.5625f) {
            camera.orthographicSize = WIDTH / 2 / 0.5625f;
            
        } else {
            camera.orthographicSize = WIDTH / 2 / camera.aspect;
        }
    }
}
