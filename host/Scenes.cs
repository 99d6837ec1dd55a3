// The game's two scenes, built in code in place of the engine's scene files. Art is blank: sprites
// and clips carry only a name. Each button is named after the handler that it calls.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Engine.Load looks a scene's name up in this table and calls its builder, so a name
        // missing from the table cannot be loaded.
        Engine.scenes["Start"] = BuildStart;
        Engine.scenes["Main"] = BuildMain;
    }

    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        // The GameObject constructor adds the object to Engine.objects, so it is part of the world
        // at once.
        var go = new GameObject(name);
        // The parent is set before the position, and position is in world terms. A child placed at
        // x, y therefore stays there in the world, whatever its parent's position.
        go.transform.SetParent(parent?.transform);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    private static GameObject MakeButton(string name, GameObject parent, UnityAction call)
    {
        var go = Make(name, parent);
        var button = go.AddComponent<Button>();
        // A null call adds no listener. The level buttons below are made this way, so clicking one
        // invokes nothing from this code.
        if (call != null)
        {
            button.onClick.AddListener(call);
        }

        return go;
    }

    private static GameObject MakeText(string name, GameObject parent, string text)
    {
        var go = Make(name, parent);
        go.AddComponent<Text>().text = text;
        return go;
    }

    private static GameObject MakeCamera()
    {
        var camera = Make("Main Camera");
        // Camera.main looks the camera up by this tag. The z of -10 puts the camera behind the z-0
        // plane, where every other object is made.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    private static void BuildStart()
    {
        MakeCamera();
        var data = Make("DataHolder");
        // DataHolder is tagged Global. Its AudioSource sits on the same object as AudioManager,
        // GameKeep and AdInstance, so GetComponent from any of them reaches it.
        data.tag = "Global";
        data.AddComponent<AudioSource>();
        var audio = data.AddComponent<AudioManager>();
        audio.uiClip = new AudioClip("ui");
        audio.ballHitClip = new AudioClip("ball_hit");
        audio.itemDestroyClip = new AudioClip("item_destroy");
        data.AddComponent<GameKeep>();
        data.AddComponent<AdInstance>();

        var canvas = Make("Canvas");
        var ui = canvas.AddComponent<StartUIManager>();
        ui.music_on = new Sprite("music_on");
        ui.music_close = new Sprite("music_close");
        ui.canvas_start = Make("canvas_start", canvas);
        // Each name is what "click NAME" looks up, and GameObject.Find returns the first active
        // match. Names must therefore differ among the objects that are active at once.
        MakeButton("startGame", ui.canvas_start, ui.startGame);
        MakeButton("maxScore", ui.canvas_start, ui.maxScore);
        MakeButton("autorSpeak", ui.canvas_start, ui.autorSpeak);
        MakeButton("quit", ui.canvas_start, ui.quit);
        // music_btn keeps its button and gets an Image whose sprite is left empty here. music_on
        // and music_close are the two sprites given to the manager.
        ui.music_btn = MakeButton("music_btn", ui.canvas_start, ui.closeMusic);
        ui.music_btn.AddComponent<Image>();

        // Inactive, so the list's Start gathers the level buttons when it first shows.
        ui.canvas_choose = Make("canvas_choose", canvas);
        ui.canvas_choose.SetActive(false);
        var choose = ui.canvas_choose.AddComponent<CustomsUIManager>();
        choose.canvas_start = ui.canvas_start;
        choose.canvas_choose = ui.canvas_choose;
        choose.customsParent = Make("customsParent", ui.canvas_choose);
        // This makes sixteen buttons, custom0 to custom15, each with a child Text named label that
        // holds its index; for example, custom3's label reads "3".
        for (var i = 0; i < 16; i++)
        {
            MakeText("label", MakeButton("custom" + i, choose.customsParent, null), "" + i);
        }

        MakeButton("playWithFast", ui.canvas_choose, choose.playWithFast);
        MakeButton("playWithDIY", ui.canvas_choose, choose.playWithDIY);
        MakeButton("backStart", ui.canvas_choose, choose.backStart);
        // firstGamePanel is active itself, but it stays hidden while canvas_choose is off, since
        // activeInHierarchy needs every ancestor to be active.
        choose.firstGamePanel = Make("firstGamePanel", ui.canvas_choose);
        MakeButton("startAD", choose.firstGamePanel, choose.startAD);
        MakeButton("backCustomChoose", choose.firstGamePanel, choose.backCustomChoose);

        // author_speak_board is left active, unlike canvas_choose and score_board, which start
        // hidden.
        ui.author_speak_board = Make("author_speak_board", canvas);
        var words = Make("words", ui.author_speak_board);
        MakeText("speak", words, "");
        MakeText("page", words, "");
        MakeButton("closeSpeak", ui.author_speak_board, ui.closeSpeak);

        ui.score_board = Make("score_board", canvas);
        ui.score_board.SetActive(false);
        var customs = Make("Customs", ui.score_board);
        // This makes fifteen texts, score0 to score14, under Customs. score_fast sits apart from
        // them under Customs_fast.
        for (var i = 0; i < 15; i++)
        {
            MakeText("score" + i, customs, "");
        }

        MakeText("score_fast", Make("Customs_fast", ui.score_board), "");
        MakeButton("closeScore", ui.score_board, ui.closeScore);
    }

    private static void BuildMain()
    {
        // This is the same camera as in the Start scene, with CameraAjust added.
        MakeCamera().AddComponent<CameraAjust>();
        var holder = Make("ScriptHolder");
        // The holder is named ScriptHolder, which is the name TimerManager.Instance finds it by.
        // It carries the game, timer, fast-mode and control scripts together.
        var game = holder.AddComponent<GameManagerMy>();
        holder.AddComponent<TimerManager>();
        var fast = holder.AddComponent<GameCustomFast>();
        var control = holder.AddComponent<PlayerController>();

        // Kept out of the scene, as prefabs are: under an inactive holder, copied by Instantiate.
        var prefabs = Make("prefabs");
        prefabs.SetActive(false);
        // Instantiate copies an object without a parent and keeps its own active flag. A copy of
        // ball is therefore active, though the original is hidden under the inactive holder.
        game.Player = Make("ball", prefabs);
        game.Player.tag = "Player";
        game.Player.AddComponent<Rigidbody2D>();
        game.Player.AddComponent<Player>();
        var block = Make("block", prefabs);
        block.AddComponent<Item>();
        // The obstacle prefab carries no component, only its name and transform.
        var obstacle = Make("obstacle", prefabs);

        // Level n is child n + 1; level 5 has a turning obstacle, level 6 an emitter.
        game.CustomParent = Make("CustomParent");
        Make("frame", game.CustomParent);
        for (var n = 0; n < 16; n++)
        {
            var level = Make("level" + n, game.CustomParent);
            // Levels start inactive, so none shows until one is turned on.
            level.SetActive(false);
            // Each level gets 2 + n % 3 blocks, spaced 4 apart from x -6 at y 12. For example,
            // level 0 has two blocks at -6 and -2, and level 2 has four, reaching x 6.
            for (var i = 0; i < 2 + n % 3; i++)
            {
                Make("block", level, -6 + 4 * i, 12).AddComponent<Item>();
            }

            if (n == 5)
            {
                Make("rotor", level, 0, 6).AddComponent<EF_MoveRotate>().speed = 3;
            }

            if (n == 6)
            {
                var emitter = Make("emitter", level, -8, 6).AddComponent<EF_MakerStraight>();
                emitter.prefab = obstacle;
                emitter.rotate = -90;
                emitter.time_interval = 2;
            }
        }

        game.CustomParent_fast = Make("CustomParent_fast");
        fast.parent_down = Make("parent_down", game.CustomParent_fast);
        fast.position = new GameObject[8];
        for (var i = 0; i < 8; i++)
        {
            // Eight slots run from x -8.75 to 8.75 in steps of 2.5, symmetric about 0, all at y
            // 16.
            fast.position[i] = Make("slot" + i, game.CustomParent_fast, -8.75f + 2.5f * i, 16);
        }

        fast.prefabs = new[] { block };
        fast.interval_time = 2;
        // failWall lies at y -17, below the levels' blocks at y 12 and PosPlayer at y 5.
        Make("failWall", null, 0, -17).tag = "failWall";
        game.PosPlayer = Make("PosPlayer", null, 0, 5);
        // blocker is made at the root and turned off, so GameObject.Find cannot reach it while it
        // serves as the controller's obstacle prefab.
        control.prefabObstacle = new[] { Make("blocker") };
        control.prefabObstacle[0].SetActive(false);

        // The name starts with Canvas, so the host's show command prints no positions beneath it.
        var canvas = Make("Canvas10");
        var ui = canvas.AddComponent<MainUIManager>();
        ui.music_on = new Sprite("music_on");
        ui.music_close = new Sprite("music_close");
        ui.speed_up = new Sprite("speed_up");
        ui.speed_normal = new Sprite("speed_normal");
        MakeButton("pause", canvas, ui.pause);
        ui.speed_btn = MakeButton("speedChange", canvas, ui.speedChange);
        // Both image buttons start on the sprites for normal speed and for music on.
        ui.speed_btn.AddComponent<Image>().sprite = ui.speed_normal;
        ui.pausePanel = Make("pausePanel", canvas);
        MakeText("pause_tips", ui.pausePanel, "");
        MakeButton("continue", ui.pausePanel, ui.continueGame);
        ui.music_btn = MakeButton("music_btn", ui.pausePanel, ui.musicChange);
        ui.music_btn.AddComponent<Image>().sprite = ui.music_on;
        MakeButton("backStart", ui.pausePanel, ui.backStart);
        MakeButton("showAD_Pause", ui.pausePanel, ui.showAD_Pause);
        ui.victoryBoard = Make("victoryBoard", canvas);
        MakeText("title", ui.victoryBoard, "Victory");
        MakeText("time", ui.victoryBoard, "");
        ui.defeatBoard = Make("defeatBoard", canvas);
        MakeText("title", ui.defeatBoard, "");
        // best is created hidden inside defeatBoard.
        MakeText("best", ui.defeatBoard, "").SetActive(false);
        ui.preStartBoard = MakeText("preStartBoard", canvas, "");
        ui.preStartBoard.AddComponent<TimerText>();
        ui.tipsBoard = Make("tipsBoard", canvas);
        MakeText("tips", ui.tipsBoard, "");
        MakeButton("leadBtn", ui.tipsBoard, ui.leadBtn);
        // The fast mode's score text sits directly on the canvas, outside every board.
        fast.score_text = MakeText("score", canvas, "").GetComponent<Text>();
    }
}
