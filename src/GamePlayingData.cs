/*
 * Static fields shared by the gameplay scripts for the current run: pause and speed state,
 * fast-mode scores and the count of blocks left.
 */
using UnityEngine;

public class GamePlayingData : MonoBehaviour
{
    public static int fast_score = 0;
    
    public static int fast_max_score_now = 0;
    
    public static bool isPaused = false;

    public static bool isSpeedUp = false;
    
    /// <summary>
    /// Each Item raises this when enabled and lowers it when hit; victory needs it at zero.
    /// </summary>
    public static int number_now = 0;
    
    //暂停界面显示的提示文字
    public static string[] pause_board_tips = { "众所周知，手指是八边形的【滑稽保命】", "小编在哪？，离路边乞丐不远矣",
        "左下角返回按钮使用隐藏道具，不信你可以点击试试",
        "不要把手指拖动到边框，会出现bug【我绝对不会告诉你这是小编不懂修复的bug】"
    };
}
