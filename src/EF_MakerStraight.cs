/*
 * Spawns a copy of prefab every time_interval seconds at this object's position and rotation,
 * parents it here, and gives it EF_MoveStraight with distance 15 plus EF_CollidedSelf. Start turns
 * the object by rotate degrees about Z, so every copy inherits that angle.
 */
using UnityEngine;

public class EF_MakerStraight : MonoBehaviour
{
    public GameObject prefab;

    public float rotate;
    public int time_interval;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.transform.Rotate(new Vector3(0,0,rotate));
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The comparison is strict: with time_interval 2, a copy appears once more than two
        // seconds have passed. This timer keeps running while the game is paused.
        if (timer > time_interval)
        {
            timer = 0;
            var g = GameObject.Instantiate(prefab);
            g.transform.position = gameObject.transform.position;
            g.transform.rotation = gameObject.transform.rotation;
            g.transform.SetParent(gameObject.transform);
            g.AddComponent<EF_MoveStraight>();
            g.GetComponent<EF_MoveStraight>().distance = 15f;
            g.AddComponent<EF_CollidedSelf>();
        }

        timer += Time.deltaTime;
    }
}
