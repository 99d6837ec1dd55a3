/*
 * Sets the main camera's orthographic size once on wake so the visible width stays the same on any
 * screen aspect.
 */
using UnityEngine;

public class CameraAjust : MonoBehaviour
{
    private Camera mainCamera;

    private void Awake()
    {
        mainCamera = Camera.main;
        init();
    }

    void Update()
    {
    }

    private void init()
    {
        float orthographicSizeOriginal = 20f;
        float ratio = Screen.width * 1f / Screen.height;
        // Size is half the visible height, so the width is 2*size*ratio = 20 units; a 1080x1920
        // screen gives ratio 0.5625 and size about 17.8.
        mainCamera.orthographicSize = orthographicSizeOriginal / (2 * ratio);
    }
}
