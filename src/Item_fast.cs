/*
 * Scores a fast-mode block: a ball hit adds a point and lifts the run's best, while reaching the
 * failWall costs a point, and either way the block is destroyed. Starting from 100, a net loss of
 * 101 points drops the score below zero and ends the run.
 */
using UnityEngine;

public class Item_fast : MonoBehaviour
{
    private bool isDamaged;

    private void OnEnable()
    {
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (!isDamaged && other.gameObject.tag.Equals("Player"))
        {
            GamePlayingData.fast_score++;
            AudioManager.Instance.playItemDestroy();
            if (GamePlayingData.fast_max_score_now < GamePlayingData.fast_score)
            {
                GamePlayingData.fast_max_score_now = GamePlayingData.fast_score;
            }

            Destroy(gameObject);
            return;
        }

        if (!isDamaged && other.gameObject.tag.Equals("failWall"))
        {
            GamePlayingData.fast_score--;
            AudioManager.Instance.playItemDestroy();
            Destroy(gameObject);
        }
    }
}
