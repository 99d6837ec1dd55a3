/*
 * Shows a 3-2-1 countdown on its child Text, one number per second, then hides its object and
 * calls GameManagerMy.startGame to begin the run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimerText : MonoBehaviour
{
    private Text text;

    private void OnEnable()
    {
        // The Text is fetched in OnEnable, which runs before Start launches the countdown.
        text = gameObject.GetComponentInChildren<Text>();
    }

    void Start()
    {
        StartCoroutine(playEffect(3));
    }

    private IEnumerator playEffect(int time)
    {
        text.text = "" + time;

        for (int i = time; i > 0; i--)
        {
            text.text = "" + i;
            // WaitForSeconds uses scaled time, which GameManagerMy.Start has set to 1.
            yield return new WaitForSeconds(1f);
        }

        gameObject.SetActive(false);
        GameManagerMy.Instance.startGame();
    }
}
