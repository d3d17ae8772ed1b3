/*
 * Gives each ball random looks and value and moves it until the player touches it or its time runs
 * out. Start picks a size (large with a 1 to 10 score shown on NumText, or small with no score),
 * one of three sprites and one of seven colors. Update moves the ball at a constant rate and hides
 * it after 20 s. A trigger hit from Player to Player3 adds the ball's score to the shared NowScore
 * and GameScore on UI._instance, shows a floating label, hides the ball and spawns a short-lived
 * "WhiteBoom" effect.
 */
using UnityEngine;

public class WhiteMove : MonoBehaviour
{
    //创建角色时所用随机数对象Rand
    private int RandX;
    private int RandY;
    private int RandBall;
    private int RandScore;
    private int RandColor;
    private int RandShape;
    //随机出生位置Vector2
    private Vector2 RandPoint;
    //分数大小上显示 2d所以不写3d
    [Header("分数大小上显示")]
    public GameObject NumText;
    [Header("爆炸赋值")]
    public GameObject BallBoom;
    //播放特效--修改连个爆炸预制体
    private ParticleSystem ps;
    //特效颜色
    private Color PsColor;
    //消失时间
    private float BallTime = 20;

    /// <summary>
    /// Start runs only once per component, so a ball that is hidden and later shown again keeps its
    /// size, score, sprite and color.
    /// </summary>
    void Start()
    {
    
        //随机生成生成对象
        RandX = UnityEngine.Random.Range(-5, 6);
        RandY = UnityEngine.Random.Range(-5, 6);
        // Integer Random.Range excludes the upper bound: RandBall is 1 or 2, RandColor 1 to 7,
        // RandShape 1 to 3, RandScore 1 to 10.
        RandBall = UnityEngine.Random.Range(1, 3);
        RandColor = UnityEngine.Random.Range(1, 8);
        RandShape = UnityEngine.Random.Range(1, 4);
        RandPoint = UnityEngine.Random.insideUnitCircle * 5;
        switch (RandBall)
        {
            case 1:
                transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                RandScore = UnityEngine.Random.Range(1, 11);
                NumText.GetComponent<TextMesh>().text = RandScore.ToString();
                break;
            case 2:
                transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                // Small balls never set RandScore, so it stays 0. A "Player" hit adds nothing,
                // while Player1 to Player3 add 0 and still show "+0".
                NumText.GetComponent<TextMesh>().text = string.Empty;
                break;
        }
        //随机显示图片
        SpriteRenderer spriteRenderer1;
        spriteRenderer1 = gameObject.transform.GetComponent<SpriteRenderer>();
        //加载图片有一定的格式 你需要加载数据对象所在路径 并告诉他是什么
        spriteRenderer1.sprite = Resources.Load("Shape/"+RandShape, typeof(Sprite)) as Sprite;

        //随机显示颜色 play爆炸特效 并变换颜色

        switch (RandColor)
        {
            case 1: 
                spriteRenderer1.color = PsColor =   new Color(241 / 255f, 73 / 255f, 65 / 255f, 255 / 255f);
                break;
            case 2:  
                spriteRenderer1.color = PsColor = new Color(65 / 255f, 189 / 255f, 203 / 255f, 255 / 255f);
                break;
            case 3:  
                spriteRenderer1.color = PsColor =  new Color(244 / 255f, 176 / 255f, 27 / 255f, 255 / 255f);
                break;
            case 4: 
                spriteRenderer1.color = PsColor =  new Color(119 / 255f, 196 / 255f, 52 / 255f, 255 / 255f);
                break;
            case 5: 
                spriteRenderer1.color = PsColor =  new Color(244 / 255f, 185 / 255f, 29 / 255f, 255 / 255f);
                break;
            case 6:
                spriteRenderer1.color = PsColor =  new Color(210 / 255f, 103 / 255f, 164 / 255f, 255 / 255f);
                break;
            case 7:
                spriteRenderer1.color = PsColor =  new Color(167 / 255f, 214 / 255f, 54 / 255f, 255 / 255f);
                break;
        }
        
        
    }

    void Update()
    {
        // Example: RandPoint (3, 4) gives a step of (-0.6, -0.8) per second along the ball's local
        // axes; the speed is at most 1 unit per second.
        transform.Translate((RandPoint * -0.2f) * Time.deltaTime);

        //球体每20s消失
        BallTime -= Time.deltaTime;
        // A hidden object gets no Update calls, so the countdown stops; resetting it here gives a
        // re-shown ball another full 20 s.
        if (BallTime <= 0)
        {
            Debug.Log("消失");
            gameObject.SetActive(false);
            BallTime = 20;
        }

       
    }

    /// <summary>
    /// 触发器
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //触发器撞击标签加分
        switch (collision.gameObject.tag)
        {
            // Only a large ball scores on a "Player" hit; a small one still disappears with a
            // burst.
            case "Player":
                if (RandBall == 1)
                {
                    UI._instance.NowScore += RandScore;
                    UI._instance.GameScore += RandScore;
                    // The label is placed 0.5 up and right of the ball; the Vector3 becomes the
                    // Vector2 parameter, so z is dropped.
                    UI._instance.AddScore(new Vector3(transform.position.x+0.5f,transform.position.y+0.5f), "+", RandScore);
                }
                gameObject.SetActive(false);
                GameObject boom = Instantiate(Resources.Load("WhiteBoom") as GameObject);
                boom.transform.position = transform.position;
                ps = boom.GetComponent<ParticleSystem>();
                // MainModule is a struct that writes through to the live particle system, so
                // setting startColor on this copy still recolors the burst; the other cases keep
                // the prefab's color.
                ParticleSystem.MainModule newValue = ps.main;
                newValue.startColor = PsColor;
                Destroy(boom, 1.1f);
                break;
            case "Player1":
                UI._instance.NowScore += RandScore;
                UI._instance.GameScore += RandScore;
                UI._instance.AddScore(new Vector3(transform.position.x+0.5f,transform.position.y+0.5f), "+", RandScore);
                // The ball's position is still readable after it is hidden, so the burst appears
                // where it was hit; a hidden ball gets no more trigger calls.
                gameObject.SetActive(false);
                GameObject boom1 = Instantiate(Resources.Load("WhiteBoom") as GameObject);
                boom1.transform.position = transform.position;
                Destroy(boom1, 1.1f);
                break;
            case "Player2":
                UI._instance.NowScore += RandScore;
                UI._instance.GameScore += RandScore;
                UI._instance.AddScore(new Vector3(transform.position.x+0.5f,transform.position.y+0.5f), "+", RandScore);
                gameObject.SetActive(false);
                GameObject boom2 = Instantiate(Resources.Load("WhiteBoom") as GameObject);
                boom2.transform.position = transform.position;
                Destroy(boom2, 1.1f);
                break;
            case "Player3":
               UI._instance.NowScore += RandScore;
                UI._instance.GameScore += RandScore;
                UI._instance.AddScore(new Vector3(transform.position.x + 0.5f, transform.position.y + 0.5f), "+", RandScore);
                gameObject.SetActive(false);
                GameObject boom3 = Instantiate(Resources.Load("WhiteBoom") as GameObject);
                boom3.transform.position = transform.position;
                Destroy(boom3, 1.1f);
                break;
            // A "Player4" hit leaves the ball active and adds nothing; any other tag is ignored
            // the same way.
            case "Player4":

                break;


        }

    }


}
