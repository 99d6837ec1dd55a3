/*
 * Drives the game end to end through the host's text commands, then checks named objects, UI
 * texts, sprites, PlayerPrefs and captured console output. The constructor resets Engine, seeds
 * Unity's Random with 1, redirects Console into a StringWriter and opens the program, so every
 * test starts the same way and can search what was printed. Tests send command lines through Do,
 * which passes each to Program.Run, and look objects up by name with Find. PlayLevel bundles the
 * usual route into a level. Some tests also read or set game state directly through
 * GamePlayingData, TimerManager.Instance, GameKeep.Instance and PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts the game as the host does, from an empty world and empty PlayerPrefs, and plays
/// it with the host's commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects everything written to Console once the constructor redirects it, so tests can look
    /// for lines such as "[ad] ..." or "♪ ui".
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Reset runs before Open, so Open builds on the cleared state rather than on what an
        // earlier test left.
        Engine.Reset();
        // A fixed seed makes any use of UnityEngine.Random repeat the same way on every run.
        UnityEngine.Random.InitState(1);
        // Redirecting before Open lets anything Open prints land in the capture too.
        Console.SetOut(output);
        Program.Open();
    }

    /// <summary>
    /// Commands run one after another in the order given, so each line sees the effects of the
    /// lines before it.
    /// </summary>
    private static void Do(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Run(line);
        }
    }

    /// <summary>
    /// Tests treat a null result as the object being absent, for example a closed panel or an
    /// unloaded level.
    /// </summary>
    private static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    /// <summary>
    /// If the object is missing or has no Text, the chained call throws and the test fails there.
    /// </summary>
    private static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// Returns the sprite's name, for example "music_on" or "music_close" for music_btn.
    /// </summary>
    private static string SpriteOf(string name)
    {
        return Find(name).GetComponent<Image>().sprite.name;
    }

    /// <summary>
    /// Waiting 3.5 s passes the three-second countdown, so the ball has dropped and the timer shows
    /// about 0.5 s.
    /// </summary>
    private static void PlayLevel(int level)
    {
        Do("click startGame", "click custom" + level, "wait 3.5");
    }

    [Fact]
    public void StartScreenOpensOnTheMenuAndComesBackToTheList()
    {
        Assert.NotNull(Find("canvas_start"));
        Assert.Null(Find("canvas_choose"));
        Assert.Equal("music_on", SpriteOf("music_btn"));
        Do("click startGame");
        Assert.Null(Find("canvas_start"));
        // backStart leads from the level list to the start menu, but from the pause panel it leads
        // back to the level list.
        Do("click backStart");
        Assert.NotNull(Find("canvas_start"));
        PlayLevel(1);
        Do("click pause", "click backStart");
        Assert.NotNull(Find("canvas_choose"));
        Assert.Null(Find("canvas_start"));
    }

    [Fact]
    public void ChoosingALevelShowsItAndCountsOnlyItsBlocks()
    {
        Do("click startGame", "click custom3");
        Assert.NotNull(Find("level3"));
        Assert.Null(Find("level2"));
        // The game's block count equals level3's child count, so blocks from other levels are not
        // counted.
        Assert.Equal(Find("level3").transform.childCount, GamePlayingData.number_now);
    }

    [Fact]
    public void LevelCountsDownThenDropsTheBallAndRunsTheTimer()
    {
        // Samples the countdown in the middle of each second: it shows 3 at 0.5 s, 2 at 1.5 s and
        // 1 at 2.5 s. By 3.5 s the board is gone, the ball has spawned and the timer reads about
        // 0.5.
        Do("click startGame", "click custom1", "wait 0.5");
        Assert.Equal("3", TextOf("preStartBoard"));
        Do("wait 1");
        Assert.Equal("2", TextOf("preStartBoard"));
        Do("wait 1");
        Assert.Equal("1", TextOf("preStartBoard"));
        Assert.Null(Find("ball(Clone)"));
        Do("wait 1");
        Assert.Null(Find("preStartBoard"));
        Assert.Null(Find("PosPlayer"));
        Assert.InRange(Find("ball(Clone)").transform.position.y, -7, 4);
        Assert.InRange(TimerManager.Instance.timer, 0.3f, 0.7f);

        // Level 0 has no countdown and shows tips instead. Its ball appears only after leadBtn is
        // clicked, not after time passes.
        Do("click pause", "click backStart", "click custom0");
        Assert.Null(Find("preStartBoard"));
        Assert.StartsWith("点击下方空白处", TextOf("tips"));
        Do("wait 4");
        Assert.Null(Find("ball(Clone)"));
        Do("click leadBtn");
        Assert.NotNull(Find("ball(Clone)"));
        Assert.Null(Find("tipsBoard"));
    }

    [Fact]
    public void ClearingEveryBlockShowsAndStoresTheTime()
    {
        PlayLevel(1);
        // There are 0.5 s on the timer after PlayLevel, and waiting 2 more makes about 2.5 s,
        // which the int cast turns into 2. The board appears only on the third hit.
        Do("wait 2", "hit block ball(Clone)", "hit block ball(Clone)");
        Assert.Null(Find("victoryBoard"));
        Do("hit block ball(Clone)");
        var seconds = (int) TimerManager.Instance.timer;
        Assert.Equal(2, seconds);
        Assert.Equal(seconds + "'", TextOf("time"));
        Assert.NotNull(Find("pausePanel"));
        // Victory reuses pausePanel without the continue button.
        Assert.Null(Find("continue"));
        Assert.Equal(seconds, PlayerPrefs.GetInt("key_save_custom1"));
    }

    [Fact]
    public void TheBallAtTheFailWallIsLost()
    {
        PlayLevel(2);
        // When the ball reaches failWall, it is removed, the panel title reads Defeat and
        // timeScale drops to 0.
        Do("hit ball(Clone) failWall");
        Assert.Null(Find("ball(Clone)"));
        Assert.Equal("Defeat", TextOf("title"));
        Assert.Null(Find("continue"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ATouchPutsTheBlockerUnderTheFinger()
    {
        PlayLevel(1);
        // A touch at 1080, 1920 places the blocker at world position 10, 17.78. Releasing removes
        // it, and a touch marked ui or a touch while paused creates none.
        Do("touch 1080 1920");
        var at = Find("blocker").transform.position;
        Assert.Equal(10f, at.x, 2);
        Assert.Equal(17.78f, at.y, 2);
        Do("release");
        Assert.Null(Find("blocker"));
        Do("touch 540 960 ui");
        Assert.Null(Find("blocker"));
        Do("release", "click pause", "touch 540 960");
        Assert.Null(Find("blocker"));
    }

    [Fact]
    public void PausePanelStopsContinuesSpeedsUpShowsTheAdAndGoesBack()
    {
        PlayLevel(1);
        Do("click pause");
        Assert.Contains(TextOf("pause_tips"), GamePlayingData.pause_board_tips);
        var paused = TimerManager.Instance.timer;
        Do("wait 1");
        // While paused, a one-second wait leaves the timer unchanged. After continue it adds about
        // 1, and at timeScale 1.5 it adds about 1.5.
        Assert.Equal(paused, TimerManager.Instance.timer);
        Do("click continue", "wait 1");
        Assert.Null(Find("pausePanel"));
        Assert.InRange(TimerManager.Instance.timer - paused, 0.9f, 1.1f);
        Do("click speedChange");
        Assert.Equal(1.5f, Time.timeScale);
        Assert.Equal("speed_up", SpriteOf("speedChange"));
        var fast = TimerManager.Instance.timer;
        Do("wait 1");
        Assert.InRange(TimerManager.Instance.timer - fast, 1.4f, 1.6f);
        Do("click speedChange");
        Assert.Equal(1f, Time.timeScale);
        Do("click pause", "click showAD_Pause");
        // An ad counts as shown when the host prints "[ad] " followed by the scene id.
        Assert.Contains("[ad] YOUR_PAUSE_BOARD_SCENE_ID", output.ToString());
        Do("click backStart");
        Assert.NotNull(Find("canvas_choose"));
    }

    [Fact]
    public void MusicSwitchesTheSettingTheIconAndTheSound()
    {
        // Turning music off on the start menu saves 0 and switches the icon. Nothing with "♪" is
        // printed while music is off, and turning it back on from the pause panel prints "♪ ui".
        Do("click music_btn");
        Assert.Equal("music_close", SpriteOf("music_btn"));
        Assert.Equal(0, PlayerPrefs.GetInt("key_save_music"));
        Do("click startGame");
        Assert.DoesNotContain("♪", output.ToString());
        PlayLevel(1);
        Do("click pause");
        Assert.Equal("music_close", SpriteOf("music_btn"));
        Do("click music_btn");
        Assert.Equal("music_on", SpriteOf("music_btn"));
        Assert.Equal(1, PlayerPrefs.GetInt("key_save_music"));
        Assert.Contains("♪ ui", output.ToString());
    }

    [Fact]
    public void BestScoresShowEachSavedTimeAndTheArcadeBest()
    {
        // A saved level time shows as seconds with an apostrophe, a level without a save shows 无,
        // and the arcade best shows behind a label.
        PlayerPrefs.SetInt("key_save_custom2", 12);
        PlayerPrefs.SetInt("key_save_fast", 130);
        Do("click maxScore");
        Assert.Equal("12'", TextOf("score2"));
        Assert.Equal("无", TextOf("score0"));
        Assert.Equal("街机模式： 130", TextOf("score_fast"));
        Do("click closeScore");
        Assert.Null(Find("score_board"));
    }

    [Fact]
    public void AuthorsWordsShowTheAdAndTheTextsInTurn()
    {
        // Each opening moves one page forward and wraps from 3/3 back to 1/3. Closing between
        // openings keeps the count.
        foreach (var page in new[] { "1/3", "2/3", "3/3", "1/3" })
        {
            Do("click autorSpeak");
            Assert.Equal(page, TextOf("page"));
            Do("click closeSpeak");
        }

        Assert.Contains("[ad] YOUR_AUTHOR_SPEAK_SCENE_ID", output.ToString());
        Do("click autorSpeak");
        Assert.StartsWith("有胆量", TextOf("speak"));
    }

    [Fact]
    public void GatedLevelsOpenTheFirstPlayPanelUntilTheAdIsSeen()
    {
        // Arcade and level 7 are gated: choosing either opens firstGamePanel and loads no level.
        // After the startAD ad, custom7 loads level7.
        Do("click startGame", "click playWithFast");
        Assert.NotNull(Find("firstGamePanel"));
        Do("click backCustomChoose", "click custom7");
        Assert.NotNull(Find("firstGamePanel"));
        Assert.Null(Find("ScriptHolder"));
        Do("click startAD");
        Assert.Contains("[ad] YOUR_FIRST_PLAY_SCENE_ID", output.ToString());
        Assert.Null(Find("firstGamePanel"));
        Do("click playWithFast");
        Assert.NotNull(Find("firstGamePanel"));
        Do("click custom7");
        Assert.NotNull(Find("level7"));
    }

    [Fact]
    public void ArcadeScoresHitsAndLosesBelowZero()
    {
        // key_fast_canUse set to 1 lets arcade start without the gate, with a score of 100.
        PlayerPrefs.SetInt("key_fast_canUse", 1);
        PlayerPrefs.SetInt("key_save_fast", 50);
        Do("click startGame", "click playWithFast");
        Assert.StartsWith("消除方块获得分数", TextOf("tips"));
        Assert.Equal("100", TextOf("score"));
        // No blocks appear for 1.5 s after leadBtn. By 12 s blocks exist under parent_down, which
        // has moved below y -7.
        Do("click leadBtn", "wait 1.5");
        var blocks = Find("parent_down").transform;
        Assert.Equal(0, blocks.childCount);
        Do("wait 10.5");
        Assert.True(blocks.childCount > 0);
        Assert.True(blocks.position.y < -7);
        // A ball hit adds 1 and a block reaching failWall takes 1. Forcing the score to 0 makes
        // the next fail drop below zero, which ends the run and saves the peak of 101 over the
        // stored 50.
        Do("hit block(Clone) ball(Clone)");
        Assert.Equal("101", TextOf("score"));
        Do("hit block(Clone) failWall");
        Assert.Equal("100", TextOf("score"));
        Assert.Null(Find("defeatBoard"));
        GamePlayingData.fast_score = 0;
        Do("hit block(Clone) failWall");
        Assert.Equal("101'", TextOf("best"));
        Assert.Equal(101, PlayerPrefs.GetInt("key_save_fast"));
    }

    [Fact]
    public void TheTurningObstacleAndTheEmitterMoveOnlyWhilePlaying()
    {
        // Level 5's rotor turns about 30 degrees per second and holds its angle while paused.
        PlayLevel(5);
        var rotor = Find("rotor").transform;
        var angle = rotor.rotation.eulerAngles.z;
        Do("wait 1");
        Assert.InRange(rotor.rotation.eulerAngles.z - angle, 29, 31);
        Do("click pause", "wait 1");
        Assert.InRange(rotor.rotation.eulerAngles.z - angle, 29, 31);

        // In level 6 each obstacle moves right at about 5 units per second at y 6. It still exists
        // 2.2 s after the first check and is gone by 2.8 s, and a ball hit destroys the next one.
        Do("click backStart", "click custom6", "wait 3.5");
        var first = Find("obstacle(Clone)");
        var x = first.transform.position.x;
        Do("wait 1");
        Assert.InRange(first.transform.position.x - x, 4.5f, 5.5f);
        Assert.Equal(6f, first.transform.position.y, 2);
        Do("wait 1.2");
        Assert.False(first == null);
        Do("wait 0.6");
        Assert.True(first == null);
        var next = Find("obstacle(Clone)");
        Do("hit obstacle(Clone) ball(Clone)");
        Assert.True(next == null);
    }

    [Fact]
    public void TheHostPlaysASessionFromItsInputAndQuitSavesTheSettings()
    {
        // Main reads its four commands from the StringReader. After "click quit" the fourth line
        // produces no "no button nothing" output, and PlayerPrefs.txt holds key_save_music with a
        // tab and 0.
        Engine.Reset();
        Console.SetIn(new StringReader("click music_btn\nshow\nclick quit\nclick nothing\n"));
        Program.Main();
        Assert.Contains("music_btn [music_close]", output.ToString());
        Assert.DoesNotContain("no button nothing", output.ToString());
        Assert.Contains("key_save_music\t0", File.ReadAllLines("PlayerPrefs.txt"));
    }

    [Fact]
    public void RulesTheJobsRestOn()
    {
        // The arcade best only rises; only levels 7, 11, 15 and arcade are gated.
        PlayerPrefs.SetInt("key_save_fast", 150);
        // Because 120 is below the stored 150, saveCustomFast leaves 150.
        GamePlayingData.fast_max_score_now = 120;
        GameKeep.Instance.saveCustomFast();
        Assert.Equal(150, PlayerPrefs.GetInt("key_save_fast"));
        // Range(-1, 17) checks the predicate on every value from -1 to 15.
        Assert.Equal(new[] { -1, 7, 11, 15 }, Enumerable.Range(-1, 17).Where(GameKeep.Instance.isGameisFirst));
    }
}
