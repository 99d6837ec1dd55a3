/*
 * Counts a level block in number_now when enabled. When the ball hits it, the block uncounts
 * itself, plays the break sound, triggers a victory check and is destroyed.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    private bool isDamaged;

    private void OnEnable()
    {
        GamePlayingData.number_now++;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (!isDamaged && other.gameObject.tag.Equals("Player"))
        {
            GamePlayingData.number_now--;
            AudioManager.Instance.playItemDestroy();
            GameManagerMy.Instance.gameVictory();
            Destroy(gameObject);
        }
    }
}
