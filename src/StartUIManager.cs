/*
 * Runs the start scene: a title canvas, a level-select canvas, a score board, an author message
 * board and a music toggle. The first visit shows the title. Once startGame sets
 * GameKeep.isFirstGame to false, which survives scene loads, later visits open straight on the
 * level list. The score board fills from GameKeep.getScore, and the author board rotates through
 * three messages after asking for an ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartUIManager : MonoBehaviour
{
    public GameObject canvas_start;

    public GameObject canvas_choose;

    public GameObject music_btn;

    public GameObject author_speak_board;

    public GameObject score_board;

    public Sprite music_on;

    public Sprite music_close;


    void Start()
    {
        author_speak_board.SetActive(false);
        initGameUI();
    }

    private void initGameUI()
    {
        Image music = music_btn.GetComponent<Image>();
        bool isMusicOn = GameKeep.Instance.getMusic();
        music.sprite = isMusicOn ? music_on : music_close;


        // isFirstGame lives on the persistent GameKeep, so coming back from a run skips the title.
        if (!GameKeep.Instance.isFirstGame)
        {
            canvas_start.SetActive(false);
            canvas_choose.SetActive(true);
            return;
        }

        canvas_start.SetActive(true);
        canvas_choose.SetActive(false);
    }

    public void startGame()
    {
        AudioManager.Instance.playUIMusic();
        canvas_start.SetActive(false);
        canvas_choose.SetActive(true);
        GameKeep.Instance.isFirstGame = false;
    }

    public void maxScore()
    {
        AudioManager.Instance.playUIMusic();
        score_board.SetActive(true);

        var score = GameKeep.Instance.getScore();

        Text[] texts = score_board.transform.Find("Customs").gameObject.GetComponentsInChildren<Text>();

        // Text i shows slot i of getScore: the level's stored seconds with a ' mark, or the none
        // marker if the level was never cleared.
        for (int i = 0; i < texts.Length; i++)
        {
            if (score[i] == -1)
            {
                texts[i].text = "无";
            }
            else
            {
                texts[i].text = "" + score[i] + "'";
            }
        }

        var textFast = score_board.transform.Find("Customs_fast").gameObject.GetComponentInChildren<Text>();
        // The last slot is the fast-mode best, shown without the ' mark.
        string s = score[score.Length - 1] == -1 ? "无" : "" + score[score.Length - 1];
        textFast.text = "街机模式： " + s;
    }

    public void autorSpeak()
    {
        AdInstance.Instance.showAdAuthorSpeak();
        string[] texts =
        {
            "这是小编，嘻嘻嘻，客官别气，先恰个饭，休闲小游戏敬上!\n\n（其实：哈，我恰个饭怎么啦，有本事退出再点一次进来【滑稽保命】）",
            "有胆量，偷偷告诉你，小编的攻略都在暂停面板里，进入游戏点暂停",
            "哇，还来，怕了怕了，下面交流群，进群可顺网线面锤小编，【我是策划（假）】",
        };
        AudioManager.Instance.playUIMusic();
        author_speak_board.SetActive(true);
        // Each opening advances the stored index, so repeat visits show messages 1/3, 2/3 and 3/3,
        // then 1/3 again.
        var index = GameKeep.Instance.getAuthorSpeakIndex();
        var gameObject = author_speak_board.transform.GetChild(0).gameObject;
        var text = gameObject.GetComponentsInChildren<Text>();
        text[0].text = texts[index];
        // Shows the one-based position, so index 2 becomes 3/3.
        text[1].text = "" + (index + 1) + "/3";
    }

    public void closeMusic()
    {
        Image music = music_btn.GetComponent<Image>();

        // Unlike the in-game toggle, this one plays no click sound.
        var value = !GameKeep.Instance.getMusic();
        GameKeep.Instance.setMusic(value);

        music.sprite = value ? music_on : music_close;
    }

    public void quit()
    {
        Application.Quit();
    }

    public void closeSpeak()
    {
        AudioManager.Instance.playUIMusic();
        
        author_speak_board.SetActive(false);
    }

    public void closeScore()
    {
        AudioManager.Instance.playUIMusic();

        score_board.SetActive(false);
    }
}
