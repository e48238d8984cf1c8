/*
 * A bullet that flies along its own up axis at 5 units per second, hurts the player or wears down
 * a BombC it touches, and removes itself after EnemyTime seconds.
 */
using UnityEngine;

public class EnemyBullect : MonoBehaviour
{
    public GameObject texiao;
    public float EnemyTime = 5.0f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // EnemyTime is the remaining lifetime; BullectDie destroys the bullet once it reaches
        // zero, so the default 5 gives about 5 seconds of flight.
        EnemyTime -= Time.deltaTime;
        Move();
        BullectDie();
    }

    private void Move()
    {
        transform.Translate(Vector3.up * 5.0f * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A hit on any other tag leaves the bullet flying on.
        if (collision.GetComponent<Collider2D>().tag == "Player")
        {
            Instantiate(texiao, transform.position, Quaternion.Euler(transform.eulerAngles));
            Debug.Log("iosajdioajsdiojasiod");
            Player.Instance.GetHurt1();
            Destroy(gameObject);
        }
        else if (collision.GetComponent<Collider2D>().tag == "BombC")
        {
            Debug.Log("De hurt");
            collision.gameObject.GetComponent<BombC>().DefendLife--;
            Destroy(gameObject);
        }
    }

    private void BullectDie()
    {
        if (EnemyTime <= 0f)
        {
            Destroy(gameObject);
        }
    }
}
