/*
 * Registers Build as the builder of MainScene, opens that scene, then reads standard input line by
 * line and hands each command to Engine until input ends. Build makes the prefabs on its first run
 * only, keeping them in static fields and out of the scene. It then creates the game manager, the
 * center with the player, the ball pool and the UI objects, and wires their fields. Build runs
 * again whenever MainScene is reloaded, so the prefabs outlive each reload while every scene
 * object is made anew.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using MoreMountains.NiceVibrations;

/// <summary>
/// The start: registers the assets, builds MainScene as the Unity editor held it, and plays it with
/// commands typed one a line.
/// </summary>
public static class MainScene
{
    //白球 黑球 道具的预制体
    private static GameObject WhiteBall;
    private static GameObject BlackBall;
    private static GameObject Prop;

    static void Main()
    {
        Open();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            string[] word = line.Trim().Split(' ');
            switch (word[0])
            {
                case "click":
                    if (!Engine.Click(word[1]))
                    {
                        System.Console.WriteLine("nothing to click: " + word[1]);
                    }
                    break;
                case "press":
                case "release":
                    Engine.Press(word[0] == "press");
                    break;
                case "keydown":
                case "keyup":
                    if (System.Enum.TryParse(word[1], out KeyCode key))
                    {
                        // A keydown is seen by GetKeyDown only during the next frame, whose end
                        // clears it, so it needs a following wait to have any effect.
                        Engine.Key(key, word[0] == "keydown");
                    }
                    else
                    {
                        System.Console.WriteLine("unknown key: " + word[1]);
                    }
                    break;
                case "wait":
                    // The invariant culture reads 0.5 with a dot in any locale; Engine.Wait rounds
                    // seconds to frames of 1/60 s, so wait 0.5 runs 30 frames and wait 0.001 runs
                    // none.
                    Engine.Wait(float.Parse(word[1], System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "":
                    break;
                default:
                    System.Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
    }

    /// <summary>Loads MainScene and runs its first frame; Restart loads it again through SceneManager.</summary>
    public static void Open()
    {
        // The builder must be registered before Engine.Open looks it up by name; it stays
        // registered, so a later SceneManager.LoadScene("MainScene") runs Build again at the end
        // of that frame.
        SceneManager.Builders["MainScene"] = Build;
        Engine.Open("MainScene");
        Engine.Frame();
    }

    //Resources文件夹和预制体 只注册一次
    static void Assets()
    {
        // Each path gets an empty Sprite, and Resources.Add names it after its path;
        // Resources.Load(path) then returns it, or null for a path not listed here.
        foreach (string path in new[] { "Shape/1", "Shape/2", "Shape/3", "Shape/keep", "Shape/skill1", "Shape/skill2", "Shape/skill3", "Shape/skill4", "Shape/AudioOpen", "Shape/Audio_no", "Shape/SharkOpen", "Shape/Shark_no" })
        {
            Resources.Add(path, new Sprite());
        }
        // Engine.Prefab takes each prefab's hierarchy out of the scene, so Engine.Open does not
        // destroy it, and frames, physics and GameObject.Find pass it by.
        Resources.Add("BlackBoom", Engine.Prefab(new GameObject("BlackBoom")));
        GameObject whiteBoom = new GameObject("WhiteBoom");
        whiteBoom.AddComponent<ParticleSystem>();
        Resources.Add("WhiteBoom", Engine.Prefab(whiteBoom));
        Resources.Add("PlayBoom", Engine.Prefab(new GameObject("PlayBoom")));
        GameObject addScore = new GameObject("AddScore");
        addScore.AddComponent<TextMesh>();
        Resources.Add("AddScore", Engine.Prefab(addScore));

        WhiteBall = Ball("WhiteBall");
        // NumText points at a child of the prefab; Object.Instantiate maps that field to the
        // copy's own child.
        WhiteBall.AddComponent<WhiteMove>().NumText = Number(WhiteBall);
        BlackBall = Ball("BlackBall");
        BlackBall.AddComponent<BlackMove>().NumText = Number(BlackBall);
        Prop = Ball("Prop");
        Prop.AddComponent<PropMove>();
        // Prefab walks the hierarchy as it stands at this call, so children and components must be
        // added first; a child made later would stay in the scene.
        Engine.Prefab(WhiteBall);
        Engine.Prefab(BlackBall);
        Engine.Prefab(Prop);
    }

    /// <summary>
    /// Engine.Open calls this with Engine.Loading set, so no Awake runs while objects are made;
    /// Open then wakes each root object and its active children.
    /// </summary>
    static void Build()
    {
        // The static prefab fields survive a reload, so the assets are made only on the first
        // build.
        if (WhiteBall == null)
        {
            Assets();
        }
        // An object made inactive gets neither Awake nor Start until it and its parents are
        // active.
        GameObject manager = Make("GameManager", null, true);
        GameManager game = manager.AddComponent<GameManager>();
        manager.AddComponent<LineRenderer>();
        game.BGAS = manager.AddComponent<AudioSource>();
        game.BackSpeed = 6;
        game.RotateSpeed = 1;
        game.PlayerSpeed = 6;
        game.Pic_Center = Make("Pic_Center", null, true).transform;
        game.RushEffect = Make("RushEffect", null, false);
        game.RunEffect = Make("RunEffect", null, false);
        game.CameraMain = Make("CameraMain", null, true);
        game.CameraMain2 = Make("CameraMain2", null, false);
        game.OverAS = Make("OverAS", null, true).AddComponent<AudioSource>();
        game.PropAs = Make("PropAs", null, true).AddComponent<AudioSource>();
        game.CrashAS = Make("CrashAS", null, true).AddComponent<AudioSource>();
        game.AroundAS = Make("AroundAS", null, true).AddComponent<AudioSource>();
        game.WildAS = Make("WildAS", null, true).AddComponent<AudioSource>();
        game.NV = Make("NiceVibrations", null, true).AddComponent<NiceVibrationsDemoManager>();

        //中心太阳 和绕着它转的玩家小球
        GameObject center = Make("Center", null, true);
        center.tag = "Center";
        center.AddComponent<Collider2D>();
        game.BoomAS = center.AddComponent<AudioSource>();
        center.AddComponent<Center>();
        game.Center = center.transform;
        GameObject player = Make("BallPlayer", center.transform, true);
        player.tag = "Player";
        player.transform.localPosition = new Vector3(0, 3);
        player.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        player.AddComponent<Player>();
        // bodyType defaults to Dynamic, the enum's first member; in what Build makes, the player
        // is the only object with a Rigidbody2D, so physics tests overlaps from it alone.
        player.AddComponent<Rigidbody2D>();
        // Contact means the centres are closer than the sum of each collider's radius, 0.5, times
        // its lossy x scale; at a lossy scale of 0.3 the player counts 0.15.
        player.AddComponent<Collider2D>();
        player.AddComponent<SpriteRenderer>().sprite = Resources.Load("Shape/1") as Sprite;
        player.AddComponent<TrailRenderer>().time = 0.15f;
        game.BallAs = player.AddComponent<AudioSource>();
        // The four waypoints lie 3 units from the center, a quarter turn apart, and end at the
        // player's start of (0, 3), so a DORestart from there runs one loop and stops where it
        // began.
        player.AddComponent<DOTweenPath>().Waypoints = new[] { new Vector3(3, 0), new Vector3(0, -3), new Vector3(-3, 0), new Vector3(0, 3) };
        game.BallPlayer = player.transform;
        GameObject first = Make("FirstBall", center.transform, true);
        first.transform.localPosition = new Vector3(0, 1.5f);
        first.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        first.AddComponent<SpriteRenderer>().sprite = Resources.Load("Shape/1") as Sprite;
        first.AddComponent<Collider2D>();
        first.AddComponent<FirstBall>().Center = center.transform;

        BallPool pool = Make("BallPool", null, true).AddComponent<BallPool>();
        pool.WBallObj = WhiteBall;
        pool.BBallObj = BlackBall;
        pool.PropObj = Prop;
        pool.initPoolSize = 100;
        pool.isAutoGrow = true;

        //四个UI界面
        GameObject canvas = Make("UI", null, true);
        UI ui = canvas.AddComponent<UI>();
        ui.FirstView = Make("FirstView", canvas.transform, true).transform;
        ui.Logo = Make("Logo", ui.FirstView, true).transform;
        // Engine.Click finds a button by object name among active objects, so click Start reaches
        // this one; PauseBtm, PlayBtn and RestartBtn can't be clicked until they and their parents
        // are active.
        Button("Start", ui.FirstView, true).AddComponent<Text>();
        Button("ScourseBtn", ui.FirstView, true).AddComponent<Image>();
        Button("ShakeBtn", ui.FirstView, true).AddComponent<Image>();
        ui.GameView = Make("GameView", canvas.transform, true).transform;
        Button("PauseBtm", ui.GameView, false);
        Button("PlayBtn", ui.GameView, false);
        Make("GameScore", ui.GameView, false).AddComponent<Text>();
        ui.OverView = Make("OverView", canvas.transform, false).transform;
        ui.OverView.localScale = new Vector3(0, 0, 0);
        Button("RestartBtn", ui.OverView, true);
        ui.OverScoreText = Make("OverScoreText", ui.OverView, true).AddComponent<Text>();
        ui.BestScoreText = Make("BestScoreText", ui.OverView, true).AddComponent<Text>();
        ui.TeachView = Make("TeachView", canvas.transform, true).transform;
        ui.LearnText = Make("LearnText", canvas.transform, false).AddComponent<Text>();
        ui.ScoreUI = Make("ScoreUI", canvas.transform, false);
        ui.NowScoreText = Make("NowScoreText", ui.ScoreUI.transform, true).AddComponent<Text>();
        ui.B1 = Make("B1", canvas.transform, false);
        ui.W1 = Make("W1", canvas.transform, false);
        ui.l1 = Make("l1", canvas.transform, false);
        ui.l2 = Make("l2", canvas.transform, false);
        ui.l3 = Make("l3", canvas.transform, false);
        ui.l4 = Make("l4", canvas.transform, false);
    }

    static GameObject Make(string name, Transform parent, bool active)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.SetActive(active);
        return obj;
    }

    static GameObject Button(string name, Transform parent, bool active)
    {
        GameObject obj = Make(name, parent, active);
        obj.AddComponent<Button>();
        return obj;
    }

    //预制体: 图片和碰撞体
    static GameObject Ball(string name)
    {
        GameObject ball = new GameObject(name);
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<Collider2D>();
        return ball;
    }

    //球上显示分数的子物体
    static GameObject Number(GameObject ball)
    {
        GameObject number = Make("NumText", ball.transform, true);
        number.AddComponent<TextMesh>();
        return number;
    }
}
