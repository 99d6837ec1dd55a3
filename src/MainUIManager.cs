/*
 * Runs the Main scene's menus and result screens. Start hides every board and shows the pre-start
 * board, except for level 0 and the fast mode, which show a tips board whose leadBtn starts the
 * game. The pause, continue, speed and music buttons change Time.timeScale, the shared pause flag
 * or the saved music setting. GameManagerMy calls showVictory, showFail or showFail_fast when a
 * run ends. Each of these opens the pause panel with its continue button hidden, so the run cannot
 * resume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainUIManager : MonoBehaviour
{
    public GameObject music_btn;

    public Sprite music_on;

    public Sprite music_close;

    public GameObject speed_btn;

    public Sprite speed_up;

    public Sprite speed_normal;

    public GameObject pausePanel;

    public GameObject victoryBoard;

    public GameObject defeatBoard;

    public GameObject preStartBoard;

    public GameObject tipsBoard;

    private void Start()
    {
        victoryBoard.SetActive(false);
        defeatBoard.SetActive(false);
        pausePanel.SetActive(false);
        tipsBoard.SetActive(false);

        preStartBoard.SetActive(true);

        // Level 0 gets the control tips and the fast mode gets its scoring rules; other levels
        // keep the pre-start board.
        if (GameKeep.Instance.custom_index == 0 || GameKeep.Instance.custom_index == -1)
        {
            if (GameKeep.Instance.custom_index == 0)
            {
                string tips = "点击下方空白处阻挡小球掉落,\n消除上方方块获得胜利";
                tipsBoard.GetComponentInChildren<Text>().text = tips;
            }
            else
            {
                string tips = "消除方块获得分数,方框到达底部\n失去分数，分数为0时候失败";
                tipsBoard.GetComponentInChildren<Text>().text = tips;
            }

            preStartBoard.SetActive(false);
            tipsBoard.SetActive(true);
        }
    }

    public void leadBtn()
    {
        tipsBoard.SetActive(false);
        GameManagerMy.Instance.startGame();
    }

    public void pause()
    {
        GamePlayingData.isPaused = true;
        pausePanel.SetActive(true);
        AudioManager.Instance.playUIMusic();
        // Pausing sets timeScale to 0 until continueGame restores it, with the speed-up if it is on.
        Time.timeScale = 0;

        //随机显示暂停文本
        var index = UnityEngine.Random.Range(0, GamePlayingData.pause_board_tips.Length);
        pausePanel.transform.Find("pause_tips").GetComponentInChildren<Text>().text =
            GamePlayingData.pause_board_tips[index];

        Image music = music_btn.GetComponent<Image>();

        // getMusic also reapplies the saved volume, so the icon and the listener agree.
        bool isMusicOn = GameKeep.Instance.getMusic();
        music.sprite = isMusicOn ? music_on : music_close;
    }

    public void speedChange()
    {
        // The flag is what later decides between 1.5 and 1 when the game continues.
        GamePlayingData.isSpeedUp = !GamePlayingData.isSpeedUp;

        Image speed = speed_btn.GetComponent<Image>();

        if (GamePlayingData.isSpeedUp)
        {
            speed.sprite = speed_up;
            Time.timeScale = 1.5f;
        }
        else
        {
            speed.sprite = speed_normal;
            Time.timeScale = 1f;
        }

        AudioManager.Instance.playUIMusic();
    }

    //回到主菜单
    public void backStart()
    {
        AudioManager.Instance.playUIMusic();
        SceneManager.LoadScene("Start");
    }

    public void musicChange()
    {
        Image music = music_btn.GetComponent<Image>();
        // Reads the current setting, flips it and saves it; setMusic also mutes or unmutes the
        // listener.
        var value = !GameKeep.Instance.getMusic();
        GameKeep.Instance.setMusic(value);

        music.sprite = value ? music_on : music_close;
        AudioManager.Instance.playUIMusic();
    }

    public void continueGame()
    {
        GamePlayingData.isPaused = false;

        pausePanel.SetActive(false);

        AudioManager.Instance.playUIMusic();

        Time.timeScale = GamePlayingData.isSpeedUp ? 1.5f : 1;
    }


    public void showVictory()
    {
        victoryBoard.SetActive(true);
        // The second Text under the board shows the elapsed whole seconds, the same value
        // GameManagerMy stored.
        victoryBoard.GetComponentsInChildren<Text>()[1].text =
            "" + (int) TimerManager.Instance.timer + "'";
        GamePlayingData.isPaused = true;
        pausePanel.SetActive(true);
        // With continue hidden, only the panel's other options remain.
        pausePanel.transform.Find("continue").gameObject.SetActive(false);
    }


    public void showFail()
    {
        defeatBoard.SetActive(true);
        defeatBoard.GetComponentsInChildren<Text>()[0].text = "Defeat";
        GamePlayingData.isPaused = true;
        pausePanel.SetActive(true);
        pausePanel.transform.Find("continue").gameObject.SetActive(false);
    }

    public void showFail_fast()
    {
        defeatBoard.SetActive(true);
        defeatBoard.GetComponentsInChildren<Text>()[0].text = "Defeat";
        // Child 1 of the defeat board shows the best score reached this run, for example 130' if
        // the score peaked at 130.
        var go = defeatBoard.transform.GetChild(1).gameObject;
        go.SetActive(true);
        go.GetComponent<Text>().text = GamePlayingData.fast_max_score_now + "'";
        GamePlayingData.isPaused = true;
        pausePanel.SetActive(true);
        pausePanel.transform.Find("continue").gameObject.SetActive(false);
        
        // The score is stored only if it beats the saved fast-mode best.
        GameKeep.Instance.saveCustomFast();
    }

    public void showAD_Pause()
    {
        AdInstance.Instance.showAdPauseBoard();
    }
}
