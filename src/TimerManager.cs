using UnityEngine;

public class TimerManager : MonoBehaviour
{
    /// <summary>
    /// Seconds played in this level; gameVictory stores it as the score in whole seconds.
    /// </summary>
    public float timer;

    private static TimerManager _instance;

    public static TimerManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("ScriptHolder").GetComponent<TimerManager>();
            }

            return _instance;
        }
    }

    void Update()
    {
        // Scaled time, so the timer stops on pause and runs 1.5 times as fast on speed-up.
        if (GamePlayingData.isPaused)
        {
            return;
        }

        timer += Time.deltaTime;
    }
}
