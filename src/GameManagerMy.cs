/*
 * Controls one run in the Main scene. Start pauses play and shows either the level container with
 * the chosen level's child or the fast-mode container. startGame, called once the intro board is
 * done, spawns the ball and unpauses. gameOver and gameVictory freeze time and hand off to the
 * MainUIManager on Canvas10 for the matching result board.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManagerMy : MonoBehaviour
{
    public GameObject CustomParent;

    public GameObject CustomParent_fast;

    public GameObject Player;

    public GameObject PosPlayer;


    private static GameManagerMy _instance;

    public static GameManagerMy Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("ScriptHolder").GetComponent<GameManagerMy>();
            }

            return _instance;
        }
    }

    private GameObject mainUI;
    private GameCustomFast gameCustomFast;

    private void Start()
    {
        mainUI = GameObject.Find("Canvas10");
        Time.timeScale = 1f;
        // Play stays paused until startGame, since other scripts check isPaused each frame.
        GamePlayingData.isPaused = true;
        GamePlayingData.number_now = 0;
        chooseCustom();
    }

    //开始游戏
    public void startGame()
    {
        var player = Instantiate(this.Player);
        player.transform.position = PosPlayer.transform.position;

        // Hides the spawn marker once the ball takes its place.
        PosPlayer.SetActive(false);

        Time.timeScale = 1;
        GamePlayingData.isPaused = false;
    }

    //游戏失败
    public void gameOver()
    {
        Time.timeScale = 0;
        var mainUIManager = mainUI.GetComponent<MainUIManager>();
        if (GameKeep.Instance.custom_index == -1)
        {
            mainUIManager.showFail_fast();
            return;
        }

        mainUIManager.showFail();
    }

    public void gameVictory()
    {
        // Item lowers number_now before calling, so only the hit that clears the last block gets
        // past this check.
        if (GamePlayingData.number_now > 0)
        {
            return;
        }

        var mainUIManager = mainUI.GetComponent<MainUIManager>();
        Time.timeScale = 0;
        // The run's elapsed seconds, truncated, become the stored result.
        int score = (int) TimerManager.Instance.timer;

        GameKeep.Instance.setVictoryData(GameKeep.Instance.custom_index, score);

        mainUIManager.showVictory();
    }


    //选择进入哪关，处理单独的页面关卡
    private void chooseCustom()
    {
        if (GameKeep.Instance.custom_index == -1)
        {
            CustomParent.SetActive(false);
            CustomParent_fast.SetActive(true);
            return;
        }
        CustomParent.SetActive(true);
        CustomParent_fast.SetActive(false);
        // The child index is the level plus one, so level 0 opens child 1 and level 7 opens child
        // 8.
        CustomParent.transform.GetChild(GameKeep.Instance.custom_index + 1).gameObject.SetActive(true);
    }
}
