/*
 * Runs the round. Update always turns Pic_Center and runs the power-up timers; once GameState is
 * set, it also runs GameStart every frame. GameStart spins the centre, spawns white balls, black
 * balls and props from BallPool on separate countdowns, redraws the line from player to centre and
 * pulls the player inward. Player's trigger handler calls PlayerCollision to kick the player
 * outward and the Props_ methods to start power-ups. Each power-up sets a PropState flag whose
 * countdown in Update later restores the player's tag, trail, speed or sprite, and GameOver
 * freezes the player, stops the play step and hands over to UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Feedbacks;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using System;

public class GameManager : MonoBehaviour
{
    //这个用来控制手机震动
    public NiceVibrationsDemoManager NV;
    //图片中心轴
    public Transform Pic_Center;
    //球体中心
    public Transform Center;
    //玩家
    public Transform BallPlayer;
    //加速轨迹效果
    public GameObject RushEffect;
    public GameObject RunEffect;

    public GameObject CameraMain;
    public GameObject CameraMain2;

    private LineRenderer line;

    //中心的旋转速度
    public float RotateSpeed;
    //后退的力度
    public float BackSpeed;
    //玩家前进速度
    public float PlayerSpeed;
    /// <summary>
    /// Counts up to 4 seconds; each time it gets there, RandProp gets a new kind in 1..4, which
    /// each prop reads in its Start to pick its tag and sprite.
    /// </summary>
    private float RandPropTime;
    public int RandProp;

    //背景音乐
    public AudioSource BGAS;
    public AudioSource OverAS;
    public AudioSource BallAs;
    public AudioSource PropAs;
    public AudioSource CrashAS;
    public AudioSource AroundAS;
    public AudioSource WildAS;
    public AudioSource BoomAS;
    public static GameManager _instance;
    //获取目标和自己的连线并单位化
    private Vector2 VeBall;
    public Rigidbody2D RiBall;
    public bool PropState1;
    public bool PropState2;
    public bool PropState3;
    public bool PropState4;

    public bool GameState;

    //球体生成的时间
    private float Winstime = 0.2F;
    private float Binstime = 5F;
    private float Propstime = 5f;
    /// <summary>
    /// Durations of the four power-ups in seconds; Update counts each one down only while its
    /// PropState flag is set and resets it to the same value when done.
    /// </summary>
    private float PropTime1 = 3f;
    private float PropTime2 = 2f;
    private float PropTime3 = 10f;
    private float PropTime4 = 2f;
    /// <summary>
    /// Cleared after the first GameOver so the burst, vibration and music change play only once.
    /// </summary>
    bool VM = true;
    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        Init();  
    }
    void Update()
    {
        if (PropState1)
        {
            PropTime1 -= Time.deltaTime;
            if (PropTime1 <= 0)
            {
                BallPlayer.tag = "Player";
                Debug.Log("执行结束");
                // Shrinks the player back from the scale 1 set by Props_AroundBall, and sets
                // BackSpeed to the fixed 6 rather than to a saved earlier value.
                BallPlayer.transform.DOScale(0.3f, 1f);
                BackSpeed = 6f;
                RushEffect.SetActive(false);
                PropTime1 = 3f;
                BallPlayer.GetComponent<TrailRenderer>().time = 0.15f;
                PropState1 = false;
            }
           
        }
        if (PropState2)
        {
            PropTime2 -= Time.deltaTime;
            if (PropTime2 <= 0)
            {
                BallPlayer.tag = "Player";
                Debug.Log("执行结束");
                RushEffect.SetActive(false);
                PropTime2 = 2f;
                BallPlayer.GetComponent<TrailRenderer>().time = 0.15f;
                PropState2 = false;
            }
        }
        if (PropState3)
        {
            PropTime3 -= Time.deltaTime;
            if (PropTime3 <= 0)
            {
                BallPlayer.tag = "Player";
                Debug.Log("执行结束");
                SpriteRenderer Sprite = BallPlayer.transform.GetComponent<SpriteRenderer>();
                UnityEngine.Sprite ShapeSprite = Resources.Load("Shape/1", typeof(UnityEngine.Sprite)) as UnityEngine.Sprite;
                Sprite.sprite = ShapeSprite;
                PropTime3 = 10f;
                PropState3 = false;
            }
        }
        if (PropState4)
        {
            PropTime4 -= Time.deltaTime;
            if (PropTime4 <= 0)
            {
                PropState4 = false;
                BallPlayer.tag = "Player";
                Debug.Log("执行结束");
                BackSpeed = 6f;
                RunEffect.SetActive(false);
                PropTime4 = 2f;
                BallPlayer.GetComponent<TrailRenderer>().time = 0.15f;
                CameraMain.SetActive(true);
                CameraMain2.SetActive(false);
            }
        }
        // Runs every frame; while playing, GameStart turns it another 0.5, so Pic_Center turns 1
        // degree per frame during play.
        Pic_Center.Rotate(new Vector3(0, 0, -1f), 0.5f);

        if (GameState)
        {
            GameStart();
            if (Input.GetMouseButton(0))
            {
                // Holding the mouse adds 0.6 degrees per frame on top of GameStart's RotateSpeed
                // turn; both are per frame, so the spin rate follows the frame rate.
                Center.transform.Rotate(0,0,-0.6f);
            }
        }
        RandPropTime += Time.deltaTime;
        if (RandPropTime >= 4)
        {
            RandProp = UnityEngine.Random.Range(1, 5);
            RandPropTime = 0;
        }
    }

  
    public void StartMusic()
    {
        GetComponent<AudioSource>().enabled = true;
        BallPlayer.GetComponent<AudioSource>().enabled = true;
        Center.GetComponent<AudioSource>().enabled = true;
        GetComponent<AudioSource>().Play();
    }
    public void StopMusic()
    {
        GetComponent<AudioSource>().enabled = false;
        BallPlayer.GetComponent<AudioSource>().enabled = false;
        Center.GetComponent<AudioSource>().enabled = false;
    }
    private void Init()
    {
        RiBall = BallPlayer.transform.GetComponent<Rigidbody2D>();
        line = GetComponent<LineRenderer>();
        UI._instance.Init();
        // Kinematic keeps the player still until GameStart switches the body to Dynamic.
        RiBall.bodyType = RigidbodyType2D.Kinematic;
        BGAS.Play();
    }
    public void GameStart()
    {
        //Umeng 开始统计
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "TapTap");
        Umeng.GA.StartLevel("1");

        //控制RiBall运动
        RiBall.bodyType =RigidbodyType2D.Dynamic;
      
        Center.Rotate(new Vector3(0, 0, -1f), RotateSpeed);
        Pic_Center.Rotate(new Vector3(0, 0, -1f), 0.5f);
        // Unit vector from the centre out to the player, refreshed each frame. BackForce pushes
        // along its negative, and PlayerCollision and Props_RushBall launch along it.
        VeBall = (BallPlayer.transform.position - Center.position).normalized;
        CWhiteBall();
        CBlackBall();
        CProp();
        LineR();
        BackForce();

    }
    //玩家游戏结束
    public void GameOver()
    {
        // Kinematic stops gravity and forces from moving the body, and clearing GameState stops
        // GameStart from running on the next frame.
        RiBall.bodyType = RigidbodyType2D.Kinematic;
        line.gameObject.SetActive(false);
        GameState = false;
        BallPlayer.gameObject.SetActive(false);
        Debug.Log("VM"+VM);
        if (VM==true)
        {
            GameObject PlayerBoom = GameObject.Instantiate(Resources.Load("PlayBoom") as GameObject);
            PlayerBoom.transform.position = BallPlayer.transform.position;
            Destroy(PlayerBoom, 2f);
            if (UI._instance.ShakeBool == 0)
            {
                NV.TriggerSuccess();
            }
            if (UI._instance.SoundBool == 0)
            {
                BGAS.Stop();
                Debug.Log("播放OVer");
                OverAS.Play();
            }
            VM = false;
        }
        // Called on every GameOver, unlike the one-time effects above.
        UI._instance.GameOver();
    }

    #region 设置白球生成
    private void CWhiteBall()
    {
        Winstime -= Time.deltaTime;
        if (Winstime <= 0)
        {
            //绑定白球池子
            BallPool._instance.GetWhiteBall();
            Winstime = 0.2F;
        }
    }
    #endregion
    #region 设置黑球生成
    private void CBlackBall()
    {
        Binstime -= Time.deltaTime;
        if (Binstime <= 0)
        {
            BallPool._instance.GetBlackBall();
            // Only the first black ball waits the full 5 s; after that the interval is 0.8 s.
            Binstime = 0.8F;
        }
    }
    #endregion

    /// <summary>
    /// 设置道具生成
    /// </summary>
    private void CProp()
    {
        Propstime -= Time.deltaTime;
        if (Propstime <= 0)
        {
            BallPool._instance.GetProp();
            Propstime = 5f;
        }
    }
    /// <summary>
    /// 碰撞白球掉落
    /// </summary>

    public void PlayerCollision()
    {
        // Overwrites the velocity with an outward launch, using VeBall from the latest GameStart
        // frame. For example, PlayerSpeed 8 gives speed 8 straight away from the centre.
        BallPlayer.transform.GetComponent<Rigidbody2D>().velocity = VeBall * PlayerSpeed;
        //震动
        if (UI._instance.ShakeBool == 0)
        {
            NV.TriggerVibrate();
        }
        if (UI._instance.SoundBool == 0)
        {
            BallAs.Play();
        }
    }

    private void BackForce()
    {
        // Applied every frame during play, so the inward pull scales with frame rate; BackSpeed 0
        // during Props_AroundBall removes it.
        RiBall.AddForce(-VeBall * BackSpeed);     
    }
    public void LineR()
    {
       
        Vector3[] pos = { BallPlayer.gameObject.transform.position,
            Center.transform.position };
        line.positionCount = pos.Length;
        line.SetPositions(pos);
    }
    public void Props_AroundBall()
    {

        if (UI._instance.SoundBool == 0)
        {
            AroundAS.Play();
        }
        PropState1 = true;
        // For the 3 s of this state, the inward pull is off and the trail is hidden; Update
        // restores both.
        BackSpeed = 0;
        BallPlayer.transform.DOScale(1f, 1f);
        BallPlayer.GetComponent<TrailRenderer>().time = 0;
        Center.transform.DOLocalRotate(new Vector3(0, 0, -360), 2f, RotateMode.FastBeyond360);
        RushEffect.SetActive(true);

    }
    public void Props_RushBall()
    {
        if (UI._instance.SoundBool == 0)
        {
            CrashAS.Play();
        }
        PropState2 = true;
        BallPlayer.GetComponent<TrailRenderer>().time = 0;
        // Launches outward at a fixed speed of 15 instead of PlayerSpeed; the Player2 tag then
        // lets the player burst black balls without penalty for 2 s.
        BallPlayer.transform.GetComponent<Rigidbody2D>().velocity = VeBall * 15;
        RushEffect.SetActive(true);
    }
    public void Props_CoverBall()
    {
        if (UI._instance.SoundBool == 0)
        {
            PropAs.Play();
        }
        PropState3 = true;
        SpriteRenderer Sprite = BallPlayer.transform.GetComponent<SpriteRenderer>();
        // After 10 s, Update puts back the sprite Shape/1, not whatever sprite was there before.
        UnityEngine.Sprite ShapeSprite = Resources.Load("Shape/keep", typeof(UnityEngine.Sprite)) as UnityEngine.Sprite;
        Sprite.sprite = ShapeSprite;
    }
    public void Props_WildBall()
    {
        if (UI._instance.SoundBool == 0)
        {
            WildAS.Play();
        }

        PropState4 = true;
        RunEffect.SetActive(true);
        CameraMain.gameObject.SetActive(false);
        CameraMain2.gameObject.SetActive(true);
        // Replays the player's DOTween path from its start; the second camera stays on until
        // Update's 2 s PropState4 countdown switches back.
        BallPlayer.GetComponent<DOTweenPath>().DORestart(false);
        Debug.Log("爆走");
        StartCoroutine(WildDestroy());
    }

    /// <summary>
    /// Waits until the 2 s wild state has played out, then hides every active black ball in the
    /// pool. Each one gets a burst effect and a vibration.
    /// </summary>
    IEnumerator WildDestroy()
    {
        yield return new WaitForSeconds(2f);
            //遍历球体集合中的对象，判断当前的球体对象是否处于可用状态
        for (int i = 0; i < BallPool._instance.BPool.Count; i++)
        {
            if (BallPool._instance.BPool[i].activeSelf)
            {
                BallPool._instance.BPool[i].SetActive(false);
                if (UI._instance.ShakeBool == 0)
                {
                    NV.TriggerDefault();
                }
                if (UI._instance.SoundBool == 0)
                {
                    BoomAS.Play();
                }
                GameObject BallBoom = GameObject.Instantiate(Resources.Load("BlackBoom") as GameObject);
                // A deactivated object keeps its transform, so the burst still appears where the
                // ball was.
                BallBoom.transform.position = BallPool._instance.BPool[i].transform.position;
                Destroy(BallBoom, 1.1f);
            }            
        }
    }
}
