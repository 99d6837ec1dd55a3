/*
 * Drives the level-select screen. Every Button under customsParent calls customsChoose, which
 * reads the level number from the button's label and either loads the Main scene or, for a level
 * GameKeep still gates, opens firstGamePanel. That panel's startAD shows an ad and marks the level
 * as opened without loading it, so the next tap on the same level goes straight in. The fast mode
 * uses index -1 on the same path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CustomsUIManager : MonoBehaviour
{
    public GameObject canvas_start;

    public GameObject canvas_choose;

    public GameObject customsParent;

    public GameObject firstGamePanel;

    private Button[] customs;

    private int custom_index_choose = 100;
    
    void Start()
    {
        firstGamePanel.SetActive(false);
        customs = customsParent.GetComponentsInChildren<Button>();
        foreach (var custom in customs)
        {
            custom.onClick.AddListener(() => { customsChoose(custom); });
        }
    }

    public void customsChoose(Button button)
    {
        // The label in the button's first child must hold a plain integer, or int.Parse throws.
        var index =
            int.Parse(button.gameObject.transform.GetChild(0).GetComponentInChildren<Text>().text.Trim());
        AudioManager.Instance.playUIMusic();
        if (isFirst(index))
        {
            return;
        }

        LoadScene(index);
    }

    public void playWithFast()
    {
        AudioManager.Instance.playUIMusic();
        if (isFirst(-1))
        {
            return;
        }
        LoadScene(-1);
    }

    public void playWithDIY()
    {
        AudioManager.Instance.playUIMusic();
    }

    public void backStart()
    {
        canvas_start.SetActive(true);
        canvas_choose.SetActive(false);
        AudioManager.Instance.playUIMusic();
    }

    public void backCustomChoose()
    {
        AudioManager.Instance.playUIMusic();
        firstGamePanel.SetActive(false);
    }

    /// <summary>
    /// custom_index_choose still holds 100 if no gated level was picked, and saveGameFirst ignores
    /// that value.
    /// </summary>
    public void startAD()
    {
        AudioManager.Instance.playUIMusic();
        AdInstance.Instance.showAdisFirst();
        GameKeep.Instance.saveGameFirst(custom_index_choose);
        firstGamePanel.SetActive(false);
    }

    private void LoadScene(int index)
    {
        // custom_index is the only value handed to the Main scene; GameKeep survives the load, so
        // GameManagerMy and MainUIManager read it there.
        GameKeep.Instance.custom_index = index;
        SceneManager.LoadScene("Main");
    }

    private bool isFirst(int index)
    {
        if (GameKeep.Instance.isGameisFirst(index))
        {
            custom_index_choose = index;
            firstGamePanel.SetActive(true);
            return true;
        }

        return false;
    }
}
