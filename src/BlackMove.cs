/*
 * Sets up a black ball when its object runs Start: a random drift direction, size, shape sprite
 * and a penalty score shown on its label. It then drifts every frame and hides itself after 30
 * seconds of being active. When it touches the player in the Player state, it subtracts its score
 * and shows a minus popup. In the Player1, Player2 and Player3 states it only bursts, and other
 * tags leave it untouched.
 */
using UnityEngine;

public class BlackMove : MonoBehaviour
{
    private int RandX;
    private int RandY;
    private int RandBall;
    private int RandScore;
    private int RandShape;
    private GameObject[] BallTag;
    public GameObject NumText;
    public GameObject BallBoom;

    private int AddScore = 5;
    private float BallTime = 30f;
    // Start is called before the first frame update
    void Start()
    {
        
        // Logs the field AddScore, not the RandScore that is actually used.
        Debug.Log("Addscore1"+AddScore);
        // Unity's int Range excludes the maximum, so X and Y fall in -5..5, the size factor in
        // 3..5 (scale 0.3..0.5) and the shape in 1..3.
        RandX = Random.Range(-5,6);
        RandY = Random.Range(-5, 6);
        RandBall = Random.Range(3, 6);
        RandShape = Random.Range(1,4);
        // Start runs once per object, so a pooled ball keeps this score, shape and direction each
        // time it is reused. For example, a roll of 4 with addscore 2 gives 8.
        RandScore = Random.Range(2,10)* UI._instance.addscore;
        Debug.Log("Addscore2"+ AddScore);
        SpriteRenderer Sprite = gameObject.transform.GetComponent<SpriteRenderer>();
        UnityEngine.Sprite ShapeSprite = Resources.Load("Shape/"+ RandShape, typeof(UnityEngine.Sprite)) as UnityEngine.Sprite;
        Sprite.sprite = ShapeSprite;
        NumText.GetComponent<TextMesh>().text = RandScore.ToString();
        transform.localScale=new Vector3(RandBall*0.1f, RandBall * 0.1f, RandBall*0.1f);
    }

    // Update is called once per frame
    void Update()
    {

        // Moves opposite to (RandX, RandY) at a tenth of its length per second: (3, -2) drifts by
        // (-0.3, 0.2) each second, and (0, 0) stands still.
        transform.Translate(new Vector2(RandX,RandY) * -0.1f * Time.deltaTime);
        BallTime -= Time.deltaTime;
        if (BallTime <= 0)
        {
            gameObject.SetActive(false);
            // Reset here because Start won't run again when the pool reactivates this ball.
            BallTime = 30f;
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            UI._instance.NowScore -= RandScore;
            UI._instance.AddScore(new Vector3(this.transform.position.x + 0.5f, this
                .transform.position.y + 0.5f), "-", RandScore);
            //创建碰撞动画
            this.gameObject.SetActive(false);
            BallBoom = GameObject.Instantiate(Resources.Load("BlackBoom")as GameObject);
            BallBoom.transform.position = this.transform.position;
            Destroy(BallBoom, 1.1f);
        }
        if (collision.gameObject.tag == "Player1") 
        {
            //创建碰撞动画
            this.gameObject.SetActive(false);
            BallBoom = GameObject.Instantiate(Resources.Load("BlackBoom") as GameObject);
            BallBoom.transform.position = this.transform.position;
            Destroy(BallBoom,1.1f);
        }
        if (collision.gameObject.tag == "Player2")
        {
            //创建碰撞动画
            this.gameObject.SetActive(false);
            BallBoom = GameObject.Instantiate(Resources.Load("BlackBoom") as GameObject);
            BallBoom.transform.position = this.transform.position;
            Destroy(BallBoom, 1.1f);
        }
        if (collision.gameObject.tag == "Player3")
        {
            //创建碰撞动画
            this.gameObject.SetActive(false);
            BallBoom = GameObject.Instantiate(Resources.Load("BlackBoom") as GameObject);
            BallBoom.transform.position = this.transform.position;
            Destroy(BallBoom, 1.1f);
        }

    }
}
