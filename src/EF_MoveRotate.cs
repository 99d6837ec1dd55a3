using UnityEngine;

public class EF_MoveRotate : MonoBehaviour
{
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
        // Rotation halts while paused even if timeScale is not zero.
        if (GamePlayingData.isPaused)
        {
            return;
        }
        // The factor 10 scales speed to degrees per second; speed 3 turns 30 degrees per second.
        gameObject.transform.Rotate(Vector3.forward * speed * Time.deltaTime * 10);
    }
    
}
