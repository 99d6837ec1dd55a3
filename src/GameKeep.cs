/*
 * Holds settings and progress in PlayerPrefs and carries the chosen level between scenes. It lives
 * on the DataHolder object, which is kept alive across scene loads. The level menu sets
 * custom_index, which tells the Main scene which level, or the fast mode (-1), to run; isFirstGame
 * tells the start menu whether to skip its title canvas. Level times, the fast-mode best score,
 * the music switch, the author message position and the per-level ad gates are each stored under
 * their own key.
 */
using UnityEngine;

public class GameKeep : MonoBehaviour
{
    //保存数据键
    private string key_score_fast = "key_save_fast";

    private string key_save_custom = "key_save_custom";

    private string key_save_music = "key_save_music";
    
    private string key_fast_canUse = "key_fast_canUse"; 
    private string key_custom_canUse7 = "key_custom_canUse7"; 
    private string key_custom_canUse11 = "key_custom_canUse11"; 
    private string key_custom_canUse15 = "key_custom_canUse15"; 
    
    private string key_myspeak_index = "key_myspeak_index"; 

    [HideInInspector]
    public bool isFirstGame = true;

    [HideInInspector]
    public int custom_index = -1;

    private KeepData data;

    private static GameKeep _instance;

    public static GameKeep Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("DataHolder").GetComponent<GameKeep>();
            }

            return _instance;
        }
    }

    private void Awake()
    {
        // If another object tagged Global already exists, only this component is removed, not its
        // GameObject; otherwise the holder survives scene loads.
        if (GameObject.FindGameObjectsWithTag("Global").Length > 1)
        {
            Destroy(this);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        data = new KeepData();
        data.ScoreFast = 0;
    }

    //设置完成游戏的分数
    public void setVictoryData(int custom, int score)
    {
        // The key is the prefix plus the level number, so level 3 writes key_save_custom3; the
        // value replaces any earlier one.
        PlayerPrefs.SetInt(key_save_custom + custom, score);
    }

    //获得保存的分数
    public int[] getScore()
    {
        // Slots 0 to 14 hold level times and the last slot holds the fast-mode best; -1 marks a
        // slot that was never saved.
        int[] scores = new int[16];

        for (int i = 0; i < scores.Length - 1; i++)
        {
            var key = key_save_custom + i;
            if (PlayerPrefs.HasKey(key))
            {
                scores[i] = PlayerPrefs.GetInt(key);
            }
            else
            {
                scores[i] = -1;
            }
        }

        if (PlayerPrefs.HasKey(key_score_fast))
        {
            scores[scores.Length - 1] = PlayerPrefs.GetInt(key_score_fast);
        }
        else
        {
            scores[scores.Length - 1] = -1;
        }

        return scores;
    }

    public void saveCustomFast()
    {
        // Only the higher of the stored best and this run's best is kept.
        if (PlayerPrefs.HasKey(key_score_fast))
        {
            if (PlayerPrefs.GetInt(key_score_fast) < GamePlayingData.fast_max_score_now)
            {
                PlayerPrefs.SetInt(key_score_fast, GamePlayingData.fast_max_score_now);
            }
        }
        else
        {
            PlayerPrefs.SetInt(key_score_fast, GamePlayingData.fast_max_score_now);
        }
    }

    public bool getMusic()
    {
        if (PlayerPrefs.HasKey(key_save_music))
        {
            // Any nonzero stored value counts as on, and the volume is applied here as a side
            // effect. With no key, music counts as on and the volume is left untouched.
            var value = PlayerPrefs.GetInt(key_save_music) == 0 ? 0 : 1;
            AudioListener.volume = value == 0 ? 0 : 1;
            return value != 0;
        }

        return true;
    }

    public void setMusic(bool music_on)
    {
        int value = music_on ? 1 : 0;
        PlayerPrefs.SetInt(key_save_music, value);
        AudioListener.volume = value;
    }

    public int getAuthorSpeakIndex()
    {
        if (!PlayerPrefs.HasKey(key_myspeak_index))
        {
            PlayerPrefs.SetInt(key_myspeak_index, 0);
            return 0;
        }

        // The index cycles 0, 1, 2, 0: the first call stores and returns 0, and each later call
        // advances by one and wraps after 2.
        var index = PlayerPrefs.GetInt(key_myspeak_index);
        index++;
        if (index > 2)
        {
            index = 0;
        }

        PlayerPrefs.SetInt(key_myspeak_index, index);
        return index;
    }

    private void saveDataToDisk()
    {
        PlayerPrefs.Save();
    }

    public bool isGameisFirst(int index)
    {
        string key = "";
        // Only levels 7, 11 and 15 and the fast mode (-1) are gated; any other index is never
        // first.
        switch (index)
        {
            case 7:
                key = key_custom_canUse7;
                break;
            case 11:
                key = key_custom_canUse11;
                break;
            case 15:
                key = key_custom_canUse15;
                break;
            case -1:
                key = key_fast_canUse;
                break;
            default:
                return false;
        }

        // A gated level stays first until saveGameFirst has written its key.
        return !PlayerPrefs.HasKey(key);
    }

    public void saveGameFirst(int index)
    {
        string key = "";
        switch (index)
        {
            case 7:
                key = key_custom_canUse7;
                break;
            case 11:
                key = key_custom_canUse11;
                break;
            case 15:
                key = key_custom_canUse15;
                break;
            case -1:
                key = key_fast_canUse;
                break;
            default:
                return;
        }

        // The stored value is not read back; only the key's presence is checked.
        PlayerPrefs.SetInt(key, 1);
    }
}
