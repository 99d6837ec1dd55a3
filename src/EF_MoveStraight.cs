using UnityEngine;

public class EF_MoveStraight : MonoBehaviour
{
    public float distance;

    private float speed = 5f;

    private float travelled;

    // Update is called once per frame
    void Update()
    {
        if (GamePlayingData.isPaused)
        {
            return;
        }

        // Moves along its own facing, copied from the emitter, and goes once it has travelled distance.
        var step = speed * Time.deltaTime;
        gameObject.transform.position += gameObject.transform.up * step;
        travelled += step;
        if (travelled >= distance)
        {
            Destroy(gameObject);
        }
    }
}
