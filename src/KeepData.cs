/*
 * Plain holder for a music flag, per-level scores and the fast-mode score, exposed through get and
 * set properties; GameKeep only creates it and sets ScoreFast to 0.
 */
using UnityEngine;

public class KeepData
{
    private bool isMusicClose;
    private int[] scoreNormal;

    private int scoreFast;
    public int[] ScoreNormal
    {
        get => scoreNormal;
        set
        {
            scoreNormal = value;
        }
    }

    public bool IsMusicClose
    {
        get => isMusicClose;
        set => isMusicClose = value;
    }

    public int ScoreFast
    {
        get => scoreFast;
        set => scoreFast = value;
    }
}
