using UnityEngine;

public class CameraAjust : MonoBehaviour
{
    private Camera camera1;

    private void Awake()
    {
        camera1 = Camera.main;
        init();
    }

    void Update()
    {
    }

    /// <summary>
    /// Fits a fixed world width of 20 units to the screen. Example: 1080x1920 gives ratio 0.5625
    /// and size 20/(2*0.5625) ≈ 17.8, half the visible height.
    /// </summary>
    private void init()
    {
        float orthographicSizeOriginal = 20f;
        float width = (float) Screen.width;
        float height = (float) Screen.height;

        float size = camera1.orthographicSize;
        float ratio = Screen.width * 1f / Screen.height;
        size = orthographicSizeOriginal / (2 * ratio);
        camera1.orthographicSize = size;
    }
}
