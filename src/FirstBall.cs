/*
 * When the player touches this ball in any of its five tag states, the ball hides itself and a
 * WhiteBoom burst plays at its place; the burst object is destroyed after 1.1 seconds.
 */
using UnityEngine;

public class FirstBall : MonoBehaviour
{
    public Transform Center;
    private Vector2 target;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        //设置触发器对象为玩家，tag用于和其他的触发器对象进行区分
        if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Player1" || collision.gameObject.tag == "Player2" || collision.gameObject.tag == "Player3" || collision.gameObject.tag == "Player4")
        {
            this.gameObject.SetActive(false);
            //创建碰撞动画
            GameObject WhiteBoom = GameObject.Instantiate(Resources.Load("WhiteBoom") as GameObject);
            WhiteBoom.transform.position = this.transform.position;
            Destroy(WhiteBoom, 1.1f);
        }      
    }    
}
