/*
 * Keeps three lists of ready-made objects (white balls, black balls, props) and hands out the
 * first hidden one in a list after placing and activating it. Nothing is handed back explicitly:
 * an object goes back to its pool by being deactivated, which the ball and prop scripts do on a
 * timer or on contact. GameManager reaches the pool through the static instance and calls the
 * three getters on timers while the game runs. The getters rely on Start having created the lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallPool : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is set before any Start runs; with more than one pool in the scene,
    /// the last one to wake wins.
    /// </summary>
    public static BallPool _instance;

    public GameObject WBallObj; //白球放这儿
    public GameObject BBallObj; //黑球放这儿
    public GameObject PropObj;//道具放这儿

    public List<GameObject> WPool; //存放白色球体对象
    public List<GameObject> BPool; //存放黑色球体对象
    public List<GameObject> PropPool;//存放道具对象

    /// <summary>
    /// Each of the three pools gets this many objects in Start; with 0, every request either grows
    /// the pool or returns null.
    /// </summary>
    public int initPoolSize; //初始创建球体的个数
    public bool isAutoGrow;  //当池子里面的对象资源不够的时候是否自动扩容

    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        WPool = new List<GameObject>();
        BPool = new List<GameObject>();
        PropPool = new List<GameObject>();
        //把球体资源实例化,并放进集合中
        for (int i = 0; i < initPoolSize; i++)
        {
            GameObject whiteBall = Instantiate(WBallObj);
            GameObject blackBall = Instantiate(BBallObj);       
            GameObject Props = Instantiate(PropObj);

            // Objects start hidden because the getters treat an inactive object as free.
            whiteBall.SetActive(false);
            blackBall.SetActive(false);
            Props.SetActive(false);

            whiteBall.transform.parent = this.transform;
            blackBall.transform.parent = this.transform;
            Props.transform.parent = this.transform;

            WPool.Add(whiteBall);
            BPool.Add(blackBall);
            PropPool.Add(Props);
        }
    }
    /// <summary>
    /// 白球出现
    /// </summary>
    /// <returns></returns>
    public GameObject GetWhiteBall()
    {
        // Scans every slot, grown ones too, and only makes a new ball when all are busy.
        for(int i = 0; i < WPool.Count; i++)
        {
            //遍历球体集合中的对象，判断当前的球体对象是否处于可用状态
            if (!WPool[i].activeSelf)
            {
                //从集合中取出对象之前，可以设置一下起始位置
                WPool[i].transform.position = new Vector3(0, 0);
                //最后将这个对象激活（显示）,然后把他返回给调用者
                WPool[i].SetActive(true);

                return WPool[i];
            }
        }
        // With growth off and every slot busy, the caller gets null; GameManager ignores the
        // return value, so that spawn tick produces nothing.
        if(isAutoGrow == true)
        {
            // An auto-grown ball starts active and is added to the pool, to be reused once hidden.
            GameObject WBall1 = Instantiate(WBallObj);
            WBall1.transform.position = new Vector2(0, 0);

            WPool.Add(WBall1);
            return WBall1;
        }
        return null;
    }
    /// <summary>
    /// 黑球出现
    /// </summary>
    /// <returns></returns>
    public GameObject GetBlackBall()
    {
        // Same scan over every slot as the white pool.
        for (int i = 0; i < BPool.Count; i++)
        {
            //遍历球体集合中的对象，判断当前的球体对象是否处于可用状态
            if (!BPool[i].activeSelf)
            {
                BPool[i].transform.position = new Vector3(0, 0);

                BPool[i].SetActive(true);

                return BPool[i];

            }
        }
        if (isAutoGrow == true)
        {
            GameObject BBall1 = Instantiate(BBallObj);
            BBall1.transform.position = new Vector2(0, 0);
            BPool.Add(BBall1);
            return BBall1;
        }
        return null;
    }

    /// <summary>
    /// 道具生成
    /// </summary>
    /// <returns></returns>
    public GameObject GetProp()
    {       
        for (int i = 0; i < PropPool.Count; i++)
        {
            //遍历球体集合中的对象，判断当前的球体对象是否处于可用状态
            if (!PropPool[i].activeSelf)
            {
                //Random.insideUnitCircle: 在一个半径为1的圆区域中,生成一个随机的位置。
                Vector2 cir = Random.insideUnitCircle * 6;
                // Pushes the random point outward by 2 so props land in a ring from radius 2 to
                // under 8. For example, (3, 0) has magnitude 3, so it becomes (1, 0) * 5 = (5, 0).
                // A zero sample normalizes to zero and gives the centre.
                Vector2 cir1 = cir.normalized * (2 + cir.magnitude);
                cir = new Vector3(cir1.x, cir1.y);

                PropPool[i].transform.position = new Vector2(cir.x, cir.y);

                PropPool[i].SetActive(true);
                return PropPool[i];
            }
        }
        if (isAutoGrow == true)
        {
            GameObject Prop1 = Instantiate(PropObj);
            PropPool.Add(Prop1);
            return Prop1;
        }
        return null;
    }
}
