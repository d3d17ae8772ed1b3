/*
 * Routes the player's trigger contacts while its tag is Player or Player3; in the power-up tags
 * Player1, Player2 and Player4 it ignores them until GameManager's timers set the tag back. Every
 * handled contact first kicks the player outward through PlayerCollision, then acts on the other
 * object's tag.
 */
using UnityEngine;
using DG.Tweening;

public class Player : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        //设置触发器对象为玩家，tag用于和其他的触发器对象进行区分

        if ((tag == "Player" || (tag == "Player3")))  //普通状态和保护罩状态遇到道具
        {
            GameManager._instance.PlayerCollision();
            switch (collision.tag)
            {
                // Touching the centre ends the game even in the shield state Player3.
                case "Center"://死亡
                    Debug.Log("碰撞中心");
                    GameManager._instance.GameOver();                    
                    break;
                case "skill1": //爆转球
                    Debug.Log("爆转球");
                    tag = "Player1";
                    GameManager._instance.Props_AroundBall();
                    break;
                case "skill2"://向上冲刺
                    Debug.Log("向上冲刺");
                    tag = "Player2";
                    GameManager._instance.Props_RushBall();
                    break;
                case "skill3":  //保护罩
                    Debug.Log("保护罩");
                    tag = "Player3";
                    GameManager._instance.PlayerCollision();
                    GameManager._instance.Props_CoverBall();                
                    break;
                case "skill4"://暴走球
                    Debug.Log("暴走球");
                    tag = "Player4";
                    GameManager._instance.Props_WildBall();
                    break;
                // Balls and any other tag land here, so they get only the outward kick.
                default:
                    break;
            }
        }
    }
}
