/*
 * Drives the screens, scores and settings of one scene as a single UI component that other scripts
 * reach through UI._instance. Init finds the buttons by child name, wires every click handler and
 * restores the sound and vibration choices saved in PlayerPrefs. The start button either steps
 * through a four-click tutorial or hides the first screen and sets GameManager's GameState to
 * true. Each frame, Update raises addscore on a timer, redraws GameScore and NowScore (which ball
 * scripts change from outside) and ends the round when NowScore drops below zero. GameOver saves
 * the best score and shows OverView two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG;
using UnityEngine.SceneManagement;
/// <summary>
/// UI界面和数值控制
/// </summary>
public class UI : MonoBehaviour
{
    [Header("四个UI界面")]
    public Transform FirstView;
    public Transform GameView;
    public Transform OverView;
    public Transform TeachView;
    public Transform Logo;
    [Header("UI上的文本")]
    public Text LearnText;
    public Text GameScoreText;
    public Text NowScoreText;
    public Text BestScoreText;
    public Text OverScoreText;
    //玩家旋转速度
    public float PlayerSpeed;
    //游戏进行时的分数
    public int GameScore;
    //游戏最高分
    public int BestScore;
    //小球相撞中的数值比较
    public int NowScore;
    //按钮元素
    [Header("按钮元素")]
    public GameObject StartBtn;
    public GameObject PauseBtn;
    public GameObject RPlayBtn;
    public GameObject RestartBtn;
    public GameObject ScoreUI;
    public GameObject SoundBtn;
    public GameObject ShakeBtn;
    //球对象
    public GameObject B1;
    public GameObject W1;
    //教学新手引导框

    public GameObject l1;
    public GameObject l2;
    public GameObject l3;
    public GameObject l4;
    //加分提示文本
    public Text AddNumberText;
    /// <summary>
    /// addscore starts at 5 and only grows, by 2 each time the AddScoreTime countdown in Update
    /// reaches zero.
    /// </summary>
    public int addscore = 5;
    //计时器
    private float AddScoreTime = 30f;
    //this
    public static UI _instance;
    private float OverTime;
    /// <summary>
    /// SoundBool and ShakeBool use 0 for on and 1 for off, both here and in the saved "Sources" and
    /// "Shake" keys; PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with
    /// sound and vibration on.
    /// </summary>
    public int SoundBool;
    public int ShakeBool;
    /// <summary>
    /// TeachBool 0 means the tutorial is not finished; it becomes 1 in the fourth tutorial step and
    /// is saved under "Teach", so later runs go straight to the game.
    /// </summary>
    public int TeachBool;
    private int StartClicks;

    private void Awake()
    {
        // Set in Awake so other scripts can use it from their Start; if two UI components exist,
        // the last one to wake is kept.
        _instance = this;
    }

    private void Start()
    {
        TeachBool = PlayerPrefs.GetInt("Teach");
    }

    /// <summary>
    /// UI初始化
    /// </summary>
    public void Init()
    {
        //初始化游戏ui元素
        //为四个ui界面添加对象
        StartBtn = FirstView.Find("Start").gameObject;
        SoundBtn = FirstView.Find("ScourseBtn").gameObject;
        ShakeBtn = FirstView.Find("ShakeBtn").gameObject;
        PauseBtn = GameView.Find("PauseBtm").gameObject;
        RPlayBtn = GameView.Find("PlayBtn").gameObject;
        GameScoreText = GameView.Find("GameScore").GetComponent<Text>();
        RestartBtn = OverView.Find("RestartBtn").gameObject; 
        AddButtonListener();
        // The saved settings are read only after the buttons are found, because SoundStart,
        // SoundStop, ShakeStart and ShakeStop change the sprites on SoundBtn and ShakeBtn.
        SoundBool = PlayerPrefs.GetInt("Sources");
        ShakeBool = PlayerPrefs.GetInt("Shake");
        //根据数值判断是否播放声音
        if(SoundBool == 0)
        {
            // SoundStart and SoundStop call GameManager._instance, so GameManager must be set
            // before Init runs.
            SoundStart();
        }
        else
        {
            SoundStop();
        }
        //根据数值判断是否开启震动
        if(ShakeBool == 0)
        {
            ShakeStart();
        }
        else
        {
            ShakeStop();
        }
    }
    //点击按钮的方法  重新开始游戏需要的方法封装
    public void AddButtonListener()
    {
        //按下开始按钮的时候
        GetButton(StartBtn).AddListener(() =>
        {
            // StartClicks counts presses of the start button and picks the tutorial step. Case 4
            // sets TeachBool to 1, so the fifth press falls into the else branch and starts the game.
            StartClicks += 1;
            //是否已经看过教学
            if(TeachBool == 0)
            {
                Debug.Log("教学");
                //隐藏logo  角色转化提示文字显露出来 然后展示新手引导的框
                SetActiveTrue(LearnText);
                SetActiveFalse(Logo);
                SetActiveFalse(ShakeBtn);
                SetActiveFalse(SoundBtn);
                SetActiveTrue(GameScoreText);
                SetActiveTrue(ScoreUI);
                SetActiveTrue(PauseBtn);
                SetActiveTrue(B1);
                SetActiveTrue(W1);
                //四张图片切换
                switch (StartClicks)
                {
                    case 1:
                        LearnText.text = "小球受到中心太阳的引力 \n 通过任意按压屏幕时间的长短 \n 来控制小球的旋转运动跳跃";
                        Debug.Log("111");
                        break;
                    case 2:
                        // Steps 2 to 4 show the guide images l2, l3 and l4 one at a time, each
                        // hiding the one before; l1 is not touched here.
                        StartBtn.GetComponent<Text>().text = "点 击 任 意 继 续";
                        SetActiveTrue(l2);
                        break;
                    case 3:
                        StartBtn.GetComponent<Text>().text = "点 击 任 意 继 续";
                        SetActiveFalse(l2);
                        SetActiveTrue(l3);
                        break;
                    case 4:
                        StartBtn.GetComponent<Text>().text = "点 击 任 意 继 续";
                        SetActiveFalse(l3);
                        SetActiveTrue(l4);
                        TeachBool = 1;
                        PlayerPrefs.SetInt("Teach", 1);
                        break;
                }
            }
            else
            {
                //第四张图片按下开始游戏后所展示出来的方法
                SetActiveFalse(LearnText);
                SetActiveFalse(l4);
                SetActiveFalse(B1);
                SetActiveFalse(W1);
                Debug.Log("开始");
                SetActiveTrue(PauseBtn);
                SetActiveFalse(FirstView);
                GameManager._instance.GameState = true;
                SetActiveTrue(GameScoreText);
                SetActiveTrue(ScoreUI);
                SetActiveTrue(PauseBtn);

            }
        }

        );
        
        //点击震动开关按钮
        GetButton(ShakeBtn).AddListener(()=>
        {
            // The setting is saved after ShakeStop or ShakeStart has flipped ShakeBool, so the
            // stored value matches what the button now shows.
            if (ShakeBool == 0)
            {
                ShakeStop();
                PlayerPrefs.SetInt("Shake", ShakeBool);
            }
            else
            {
                ShakeStart();
                // Only turning vibration on calls NV.TriggerWarning; turning it off makes no call.
                GameManager._instance.NV.TriggerWarning();
                PlayerPrefs.SetInt("Shake", ShakeBool);
            }
            
        });
        //点击音效开关按钮
        GetButton(SoundBtn).AddListener(()=>
        {
            // Same pattern as the vibration button, except that GameManager starts or stops the
            // music at once.
            if(SoundBool == 0)
            {
                SoundStop();
                PlayerPrefs.SetInt("Sources", SoundBool);
            }
            else
            {
                SoundStart();
                PlayerPrefs.SetInt("Sources", SoundBool);
            }
        });
        //再玩一次按钮
        GetButton(RestartBtn).AddListener(()=>
        {
            
            // LoadScene replaces the scene on the next frame, so the lines below still run. The
            // new scene's UI reads the saved Sources and Shake values again in Init, which is how
            // both toggles survive a restart.
            SceneManager.LoadScene("MainScene");
            int a = PlayerPrefs.GetInt("Sources");
            int b = PlayerPrefs.GetInt("Shake");
            Debug.Log("a:"+a+"b:"+b);
        }
        );
        //暂停游戏按钮和解除暂停按钮
        GetButton(PauseBtn).AddListener(()=>
        {
            // A timeScale of 0 makes Time.deltaTime zero, so the score timer here and each ball's
            // drift and 20 s lifetime stop as well; GameState false also keeps Update from ending
            // the game while paused.
            GameManager._instance.BackSpeed = 0;
            GameManager._instance.GameState = false;
            Time.timeScale = 0;
            SetActiveTrue(RPlayBtn);
        }
        );
        GetButton(RPlayBtn).AddListener(()=>
        {
            // Resume sets BackSpeed to a fixed 6, not to the value it had before the pause.
            Time.timeScale = 1;
            GameManager._instance.GameState = true;
            SetActiveFalse(RPlayBtn);
            GameManager._instance.BackSpeed = 6;
        }
        );

    }

    //重写开启结束扬声器
    public void SoundStart()
    {
        Image image = SoundBtn.transform.GetComponent<Image>();
        // The sprite is loaded from Resources on every toggle; if the asset is missing, the cast
        // gives null and the image shows no sprite.
        image.sprite = Resources.Load("Shape/AudioOpen",typeof(Sprite)) as Sprite;
        SoundBool = 0;
        GameManager._instance.StartMusic();
    }
    public void SoundStop()
    {
        Image image = SoundBtn.transform.GetComponent<Image>();
        image.sprite = Resources.Load("Shape/Audio_no", typeof(Sprite)) as Sprite;
        SoundBool = 1;
        GameManager._instance.StopMusic();
    }

    //重写开启结束震动效果
    public void ShakeStart()
    {
        Image image = ShakeBtn.transform.GetComponent<Image>();
        image.sprite = Resources.Load("Shape/SharkOpen", typeof(Sprite)) as Sprite;
        ShakeBool = 0;
        Debug.Log("震动开启");
    }
    public void ShakeStop()
    {
        Image image = ShakeBtn.transform.GetComponent<Image>();
        image.sprite = Resources.Load("Shape/Shark_no", typeof(Sprite)) as Sprite;
        ShakeBool = 1;
        Debug.Log("震动关闭");
    }
    //判断角色死亡方法
    private void Update()
    {
        // AddScoreTime counts from scene load, not from game start, and stops while timeScale is 0.
        // The first raise comes at 30 s and then every 20 s, so addscore goes 5, then 7 at 30 s,
        // then 9 at 50 s.
        AddScoreTime -= Time.deltaTime;
        if (AddScoreTime <= 0)
        {
            addscore += 2;
            AddScoreTime = 20;
        }
        ScoreShow();
        // Zero still counts as alive. Only a negative NowScore ends the game, once, while the
        // round runs.
        if (NowScore < 0 && GameManager._instance.GameState)
        {
            //游戏结束
            GameOver();
            //游戏背景变换为其他颜色和背景UI变成白色 在其他脚本中GameManager 的方法做修正
            GameManager._instance.GameOver();
        }

        OverTime -= Time.deltaTime;
    }
    /// <summary>
    /// 小球角色死亡之后的方法+下面的协程
    /// </summary>
    public void GameOver()
    {
        // The final score is written before the best-score check. RestartBtn then pulses
        // endlessly, growing from its current scale to 1.2 and back over 0.4 s each way.
        OverScoreText.text = GameScore.ToString();
        SetActiveFalse(GameScoreText);
        SetActiveFalse(PauseBtn);
        GameScoreText.DOColor(new Color(255, 0, 0, 255), 0.1f);
        RestartBtn.transform.DOScale(1.2f, 0.4f).SetLoops(-1, LoopType.Yoyo);
        
        //获取最高纪录
        BestScore = PlayerPrefs.GetInt("BestScore");
        //比较最高纪录
            if (GameScore > BestScore)
            {
                Debug.Log("最高成绩：" + BestScore);
                //一旦大于纪录修改最高纪录为当前分数
                PlayerPrefs.SetInt("BestScore", GameScore);
                BestScoreText.text = GameScore.ToString();
            }
            else
            {
                BestScoreText.text = BestScore.ToString();
            }
        SetActiveFalse(ScoreUI);

        // WaitForSeconds counts scaled time, so the end screen appears only after two seconds of
        // unpaused time.
        StartCoroutine(Over());

    }
    //协程
    IEnumerator Over()
    {

        yield return new WaitForSeconds(2);
        SetActiveTrue(OverView);
        // Scales OverView to 1 over one second, starting from whatever scale it has in the scene.
        OverView.DOScale(1f, 1);

    }

    /// <summary>
    /// 数据展示
    /// </summary>
    public void ScoreShow()
    {
        // Called every frame from Update, so score changes made by ball scripts show on the next
        // frame; NowScore can show a negative value as the game ends.
        GameScoreText.text = GameScore.ToString();
        NowScoreText.text = NowScore.ToString();
    }

    //游戏运行时加减分文本出现
    public void AddScore(Vector2 Position, string Symbol, int Score)
    {
        // A new copy of the "AddScore" prefab is made on each call. Its text is the symbol
        // followed by the score, so "+" and 7 give "+7", at z 0. Setting transform.parent keeps
        // its world position, and the copy is destroyed after one second.
        GameObject number = Instantiate(Resources.Load("AddScore") as GameObject);
        number.GetComponent<TextMesh>().text = Symbol + Score.ToString();
        number.transform.position = Position;
        number.transform.parent = ScoreUI.transform;
        number.GetComponent<TextMesh>().color = new Color(0, 0, 0, 255);
        Destroy(number, 1);
    }

    //c#里所有的button按钮是在脚本中获取自身对象的 这个列表本身创建不易 只需知道返回的是创建好的所有button事件的对象列表即可
    private Button.ButtonClickedEvent GetButton(GameObject btn)
    {
        // Returns the button's own onClick event, so listeners added to it fire on click; this
        // throws if btn has no Button component.
        return btn.gameObject.GetComponent<Button>().onClick;
    }

    //这里所有展示和隐藏物体的声明方法 不同类型决定不同声明方法 Text对象属于组件 transform属于子组件 gameobject属于对象
    //这是个问题 transform无法切换显示状态 只能切换transform所属对象的所有组件开启状态 但是父物体和子物体可以一一对应 transform必须切换物体来开启显示和隐藏
    private void SetActiveTrue(Text a)
    {
        // All six helpers switch the whole GameObject, so hiding a Text or Transform also hides
        // everything under it.
        a.gameObject.SetActive(true);
    }
    private void SetActiveTrue(Transform a)
    {
        a.gameObject.SetActive(true);
    }
    private void SetActiveTrue(GameObject a)
    {
        a.SetActive(true);
    }
    private void SetActiveFalse(Text a)
    {
        a.gameObject.SetActive(false);
    }
    private void SetActiveFalse(Transform a)
    {
        a.gameObject.SetActive(false);
    }
    private void SetActiveFalse(GameObject a)
    {
        a.SetActive(false);
    }

}
