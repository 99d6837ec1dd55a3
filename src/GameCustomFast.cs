/*
 * Runs the endless fast mode, and only when GameKeep.custom_index is -1. While not paused, it
 * spawns random blocks at fixed spawn points every few seconds, slides their shared parent
 * downward, advances the spawn timer and shows fast_score. It calls gameOver once the score falls
 * below zero. Scoring itself happens in Item_fast, which replaces each spawned block's Item.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCustomFast : MonoBehaviour
{
    public GameObject parent_down;

    public GameObject[] position;

    public GameObject[] prefabs;

    public int interval_time;

    private float timer;

    public Text score_text;
    void Start()
    {
        // In level mode the component switches itself off, so Update never runs.
        if (GameKeep.Instance.custom_index != -1)
        {
            enabled = false;
            return;
        }

        GamePlayingData.fast_score = 100;
        GamePlayingData.fast_max_score_now = 100;
        // Both scores start at 100, and TimerManager is switched off for this mode.
        this.GetComponent<TimerManager>().enabled = false;
        score_text.text = "" + GamePlayingData.fast_score;
    }


    void Update()
    {
        if (GamePlayingData.isPaused)
        {
            return;
        }
        if (timer >= interval_time)
        {
            make();
            timer = 0;
            // Random.Range on ints excludes the upper bound, so the next gap is 2 to 5 seconds.
            interval_time = Random.Range(2, 6);
        }

        moveDown();
        scoreTimer();
        if (isDefeat())
        {
            GameManagerMy.Instance.gameOver();
        }
    }

    private void moveDown()
    {
        // The parent moves one world unit per second of scaled time.
        parent_down.transform.position += Vector3.down * Time.deltaTime;
    }

    public void make()
    {
        for (var i = 0; i < position.Length; i++)
        {
            // Range(0, 8) yields 0 to 7, so each spawn point gets a block with a chance of 1 in 8.
            if (Random.Range(0, 8) >= 7)
            {
                var index = Random.Range(0, prefabs.Length);
                var g = GameObject.Instantiate(prefabs[index]);
                g.transform.SetParent(parent_down.transform);
                Destroy(g.GetComponent<Item>());
                g.AddComponent<Item_fast>();
                
                g.transform.position = position[i].transform.position;
            }
        }

        // Instantiate already ran Item.OnEnable and raised number_now before the deferred Destroy
        // removes Item, so the count is reset here.
        GamePlayingData.number_now = 0;
    }

    //计时器
    public void scoreTimer()
    {
        if (!GamePlayingData.isPaused)
        {
            timer += Time.deltaTime;
            score_text.text = "" + GamePlayingData.fast_score;
        }
    }

    public bool isDefeat()
    {
        return GamePlayingData.fast_score < 0;
    }
}
