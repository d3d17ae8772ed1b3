using UnityEngine;
using DG.Tweening; 

/// <summary>
/// A power-up. Its type is read from GameManager.RandProp when it is first created and stays the
/// same when the pool reuses it.
/// </summary>
public class PropMove : MonoBehaviour
{
    private int RandProp;
    private float DestroyTime = 40F;
    // Start is called before the first frame update
    void Start()
    {
        RandProp= GameManager._instance.RandProp;
        RandomAction();
    }

    // Update is called once per frame
    void Update()
    {
        // After 40 s it is hidden and goes back to the pool, and the timer resets for the next
        // reuse.
        DestroyTime -= Time.deltaTime;
        if (DestroyTime <= 0)
        {
            this.gameObject.SetActive(false);
            DestroyTime = 40F;
        }
    }

    void RandomAction()
    {
        SpriteRenderer Sprite = transform.GetComponent<SpriteRenderer>();
        // The tag has to be one of skill1..skill4 for Player's switch to match. RandProp outside
        // 1..4 would give an undefined tag.
        tag = "skill"+RandProp;
        UnityEngine.Sprite ShapeSprite = Resources.Load("Shape/skill"+RandProp, typeof(UnityEngine.Sprite)) as UnityEngine.Sprite;
        Sprite.sprite = ShapeSprite;
        // Loops forever between the current scale and 0.4.
        transform.DOScale(0.4f, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        {   //碰触后不创造,隐藏,可以引用
            // Only the states that can pick it up (Player, Player3) or the rush state hide the
            // prop. The rush state removes it without its effect. The timer resets for the next reuse.
            if (collision.tag == "Player" || collision.tag == "Player3")
            {
                this.gameObject.SetActive(false);
                DestroyTime = 40F;
            }
            if (collision.tag == "Player2")
            {
                this.gameObject.SetActive(false);
                DestroyTime = 40F;
            }
        }
    }
}
