/*
 * Moves the ball at a constant 20 units per second: it starts downward, and each frame its
 * velocity is rescaled to that speed. Touching the failWall destroys the ball and ends the run,
 * and every collision plays the hit sound.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private Rigidbody2D rigid2D;

    private float speedOriginal = 20f;

    private void Start()
    {
        rigid2D = GetComponent<Rigidbody2D>();
        rigid2D.velocity = Vector3.down * speedOriginal;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag.Equals("failWall"))
        {
            Destroy(gameObject);
            GameManagerMy.Instance.gameOver();
        }

        AudioManager.Instance.playBallHit();
    }

    private void Update()
    {
        // A zero velocity normalizes to zero, so the next check restarts the ball downward rather
        // than leaving it stuck.
        rigid2D.velocity = rigid2D.velocity.normalized * speedOriginal;
        if (rigid2D.velocity == Vector2.zero)
        {
            rigid2D.velocity = Vector3.down * speedOriginal;
        }
    }
}
