using UnityEngine;

public class Bullect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Move();//子弹移动
               //当距离主角太远时，销毁
        float Distance = (transform.position - Player.Instance.transform.position).magnitude;
        // The bullet moves 15 units per second, so if the player stands still it lives about 1.7
        // seconds before passing 25 units.
        if (Distance > 25)
        {
            Destroy(gameObject);
        }
    }
    private void Move()//子弹移动
    {
        transform.Translate(Vector3.up * 15 * Time.deltaTime);
    }
    private void OnTriggerEnter2D(Collider2D collision)//与别的对象发生碰撞后
    {

        // The target is chosen by tag. The hit object must carry the matching Enemy or EnemyB
        // component.
        if (collision.GetComponent<Collider2D>().tag == "Enemy")//碰撞敌人
        {
            Debug.Log("enemydie");
            collision.gameObject.GetComponent<Enemy>().Die();
        }
        else if (collision.GetComponent<Collider2D>().tag == "EnemyB")//碰撞敌人
        {
            collision.gameObject.GetComponent<EnemyB>().Die();
        }
    }

}
