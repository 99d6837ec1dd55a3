/*
 * Starts the TGSDK ad SDK when the component wakes and preloads ads. It then offers three entry
 * points, each showing the ad for one fixed scene ID. Callers reach it through Instance, which
 * finds the component on the DataHolder object on first use.
 */
using Together;
using UnityEngine;
using UnityEngine.Events;

public class AdInstance : MonoBehaviour
{
    private static AdInstance _instance;

    public static AdInstance Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("DataHolder").GetComponent<AdInstance>();
            }

            return _instance;
        }
    }

    private void Awake()
    {
        TGSDK.Initialize("YOUR_TGSDK_APP_ID", "YOUR_TGSDK_CHANNEL_ID");
        TGSDK.PreloadAd();
    }


    public void showAdAuthorSpeak()
    {
        var gameID = "YOUR_AUTHOR_SPEAK_SCENE_ID";
        // ShowAd runs only when CouldShowAd reports an ad ready for this scene, so the call
        // otherwise does nothing; the other two methods follow the same rule.
        if (TGSDK.CouldShowAd(gameID))
        {
            TGSDK.ShowAd(gameID);
        }
    }


    public void showAdisFirst()
    {
        var gameID = "YOUR_FIRST_PLAY_SCENE_ID";
        if (TGSDK.CouldShowAd(gameID))
        {
            TGSDK.ShowAd(gameID);
        }
    }

    public void showAdPauseBoard()
    {
        var gameID = "YOUR_PAUSE_BOARD_SCENE_ID";
        if (TGSDK.CouldShowAd(gameID))
        {
            TGSDK.ShowAd(gameID);
        }
    }
}
