/*
 * Lets the player place a blocking obstacle. While a finger is down and not over UI, it shows one
 * obstacle from prefabObstacle and moves it to the pointer's world position, then hides it on
 * release. Input is ignored while the game is paused.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject[] prefabObstacle;

    /// <summary>
    /// This index is never assigned here, so it keeps its default of 0 and the first obstacle is
    /// the one used.
    /// </summary>
    private int useObstacleIndex;

    private Vector3 pointDown;

    private Vector3 pointUp;

    private Camera mainCamera;

    void Start()
    {
        mainCamera = Camera.main;
    }


    void Update()
    {
        if (GamePlayingData.isPaused)
        {
            return;
        }

        // Nothing happens without at least one touch, so GetTouch(0) below always has a touch to
        // read.
        if (Input.touchCount <= 0)
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                setObstacleTrue();
                pointDown = mainCamera.ScreenToWorldPoint(Input.mousePosition);
                // Z is forced to 0 because the converted point carries the camera's depth.
                prefabObstacle[useObstacleIndex].transform.position = new Vector3(pointDown.x, pointDown.y, 0);
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            setKeyOut();
        }
    }

    private void setObstacleTrue()
    {
        // Only the selected obstacle stays active; every other one is turned off.
        for (int i = 0; i < prefabObstacle.Length; i++)
        {
            if (useObstacleIndex == i)
            {
                prefabObstacle[i].SetActive(true);
            }
            else
            {
                prefabObstacle[i].SetActive(false);
            }
        }
    }

    private void setKeyOut()
    {
        prefabObstacle[useObstacleIndex].SetActive(false);
    }
}
