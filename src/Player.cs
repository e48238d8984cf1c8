/*
 * Steers the player toward the mouse: each physics step it turns to face the cursor in world space
 * and moves forward at Speed unless it is within one unit. A static Instance set in Awake lets
 * enemies and bullets call GetHurt1, and lets UI read Family and PlayerLife. Movement stops once
 * UI reports a win or loss.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player _instance;
    public static Player Instance
    {
        get { return _instance; }
    }

    public float Family;
    public Vector3 ms;

    private float x;
    private float y;

    public float PlayerLife = 100.0f;
    public float Speed = 5.0f;
    private float xSpeed = 5.0f;
    private float ySpeed = 5.0f;
    private float Moving = 1f;
    private Quaternion direct;

    public float speedY;
    public Rigidbody2D body;
    private void Awake()
    {
        // Set in Awake so that other scripts can reach it from their Start and Update; a second
        // Player would replace the first.
        _instance = this;

        body = GetComponent<Rigidbody2D>();
        PlayerPrefs.SetInt("familyNum", 0);
        
    }

    void Start()
    {


    }

    void FixedUpdate()
    {
        // Needs a UI object in the scene; once it flags a win or loss, the player neither moves
        // nor updates Family.
        if (UI.Instance.isWin || UI.Instance.isLose)
        {
            return;
        }
        // Family counts the direct children of the player's transform.
        Family = transform.childCount;
        speedY = body.velocity.y;
       MoveJump();
    }


    private void MoveJump()
    {
        ms = Input.mousePosition;
        ms = Camera.main.ScreenToWorldPoint(ms);
        ms.z = 0;
        Vector3 pos = transform.position;
        float angle;
        Vector2 moveDirection = ms - pos;
        // Vector2.Angle is unsigned, from 0 to 180. Negating it when the cursor is to the right
        // gives a clockwise turn: a cursor straight right gives 90, which becomes -90 and points
        // up toward it.
        angle = Vector2.Angle(moveDirection, Vector3.up);
        if (ms.x > pos.x)
        {
            angle = -angle;
        }
        transform.eulerAngles = new Vector3(0f, 0f, angle);

        float distance;
        distance = (transform.position - ms).magnitude;

        // Within one unit of the cursor, Moving is 0 and the translate below moves nothing.
        if (distance <= 1f)
        {
            Moving = 0f;
            Debug.Log("0");
        }
        else
        {
            Debug.Log("1");
            Moving = 1f;
        }

        // Translate is in local space, so up is the facing set above; with Speed 5 and a 0.02 s
        // fixed step, that is 0.1 units per step.
        transform.Translate(Vector3.up * Moving * Speed * Time.deltaTime);

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<Collider2D>().tag == "Player")
        {
            Debug.Log("找到一个家人");
        }
        else if (collision.GetComponent<Collider2D>().tag == "BombA")
        {
            Debug.Log("找到一个家人");
        }
        else if (collision.GetComponent<Collider2D>().tag == "BombA2")
        {
            Debug.Log("找到一个家人");
        }
        else if (collision.GetComponent<Collider2D>().tag == "BombB")
        {
            Debug.Log("找到一个家人");
        }
        else if (collision.GetComponent<Collider2D>().tag == "BombB2")
        {
            Debug.Log("找到一个家人");
        }
        else if (collision.GetComponent<Collider2D>().tag == "BombC")
        {
            Debug.Log("找到一个家人");
        }
        else if (collision.GetComponent<Collider2D>().tag == "BombC2")
        {
            Debug.Log("找到一个家人");
        }
        else if (collision.GetComponent<Collider2D>().tag == "Win")
        {
            Debug.Log("youwin");
            // The Win trigger only logs, and only with more than 30 children attached.
            if (Family > 30f)
            {
                Debug.Log("YOU WIN");
            }
        }
    }

    public void GetHurt1()
    {
        // Each hit takes 10; from 100, the tenth hit reaches 0, which UI treats as a loss.
        PlayerLife -= 10f;
        Debug.Log("gethurt");
        if (PlayerLife <= 0f)
        {
            Debug.Log("Die");
        }
    }
}
