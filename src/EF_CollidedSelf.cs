using UnityEngine;

public class EF_CollidedSelf : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D other)
    {
        // Removed when the ball hits it.
        if (other.gameObject.tag.Equals("Player"))
        {
            Destroy(gameObject);
        }
    }
}
