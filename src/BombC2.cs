using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Pickup that drifts until it touches the player, then joins the cluster. Three BombC2 meeting
/// inside the cluster merge into PrefupGradeBombA.
/// </summary>
public class BombC2 : MonoBehaviour
{
    public float F;
    public GameObject leftBomb;
    public GameObject rightBomb;
    public GameObject PrefupGradeBombA;
    private GameObject upGradeBombA;
    public bool AddPlayer;
    public bool justDrop;
    public GameObject StartBullet;
    private GameObject startbullet;
    private Quaternion direct;
    private float moveStep = 0;
    private float turnPhase = 0;
    public float DefendLife = 6;
    //本人是否需要改变方向
    public bool NeedChange = true;
    public float TurnA = 1;
    public float TurnB = 1;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Move");
        StartCoroutine("MoveRandom");
    }
    // Update is called once per frame
    void Update()
    {
        // This is the child count minus one, so a bomb with no children reads -1.
        F = (transform.childCount - 1);
        if (NeedChange)
        {
            MoveAndChange();
        }
        // The bomb is removed on the first frame DefendLife is 0 or below. It starts at 6.
        if (DefendLife <= 0)
        {
            Destroy(gameObject);
        }
    }
    public IEnumerator Move()
    {
        // A wait this short resumes next frame, so the bomb steps each frame by moveStep. The
        // loop ends once the bomb attaches.
        while (NeedChange)
        {
            transform.Translate(Vector3.up * moveStep * TurnA, Space.Self);
            transform.Translate(Vector3.right * moveStep * TurnB, Space.Self);
            yield return new WaitForSeconds(0.00001f);
        }
    }
    public IEnumerator MoveRandom()
    {
        while (NeedChange)
        {
            // These rolls set only the turn signs. Integer Range excludes its upper bound, so the
            // roll is -1 or 0 and each sign flips with even odds every 3 seconds.
            float rollA = UnityEngine.Random.Range(-1, 1);
            float rollB = UnityEngine.Random.Range(-1, 1);
            if (rollA < 0)
            {
                TurnA = 1;
            }
            else
            {
                TurnA = -1;
            }
            if (rollB < 0)
            {
                TurnB = 1;
            }
            else
            {
                TurnB = -1;
            }

            yield return new WaitForSeconds(3f);
        }
    }
    public void MoveAndChange()
    {

        // turnPhase grows 0.001 per frame, so the angle turns 1 degree a frame. The local drift in
        // Move curves with it.
        direct = Quaternion.Euler(new Vector3(0, 0, 1000f * turnPhase));
        // moveStep ramps by 0.001 a frame and resets to 0 past 0.1, about every 100 frames.
        if (moveStep > 0.1)
        {
            moveStep = 0;
        }
        moveStep += 0.001f;
        turnPhase += 0.001f;
        transform.rotation = direct;
    }
    private void OnTriggerEnter2D(Collider2D collision)//与别的对象发生碰撞后
    {
        // For 5 seconds after a split every contact is ignored, so the bomb does not stick
        // straight back.
        if (justDrop)
            return;

        GameObject other = collision.gameObject;
        if (collision.tag == "Player")
        {
            NeedChange = false;
            AddPlayer = true;
            // Touching the player only attaches this bomb; no life is added.
            transform.parent = other.GetComponent<Transform>();
        }
        else if (collision.tag == "BombC2" && AddPlayer)
        {
            // Only a bomb already in the cluster pulls others in. Flags are set before the other
            // is reparented here.
            collision.GetComponent<BombC2>().NeedChange = false;
            collision.GetComponent<BombC2>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;
            // The first matching BombC2 is remembered. The next one makes three and merges.
            if (leftBomb == null && rightBomb == null)
            {
                Debug.Log("find tje left");
                leftBomb = collision.gameObject;
            }
            else if (collision.gameObject != leftBomb)
            {
                Debug.Log("find tje right");
                rightBomb = collision.gameObject;
                // All three split first so they leave the cluster. Children still attached would
                // be destroyed with their parent.
                leftBomb.GetComponent<BombC2>().splitChild();
                rightBomb.GetComponent<BombC2>().splitChild();
                splitChild();
                Destroy(leftBomb);
                Destroy(rightBomb);
                Destroy(gameObject);
                // Destroy is deferred to the end of the frame, so transform still gives the
                // upgrade its position.
                upGradeBombA = Instantiate(PrefupGradeBombA, transform.position, Quaternion.Euler(transform.eulerAngles));
            }
        }
        else if (collision.tag == "BombA" && AddPlayer)
        {
            collision.GetComponent<BombA>().NeedChange = false;
            collision.GetComponent<BombA>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;
        }
        else if (collision.tag == "BombC" && AddPlayer)
        {
            collision.GetComponent<BombC>().NeedChange = false;
            collision.GetComponent<BombC>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;
        }
        else if (collision.tag == "BombA2" && AddPlayer)
        {
            collision.GetComponent<BombA2>().NeedChange = false;
            collision.GetComponent<BombA2>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;
        }
        else if (collision.tag == "BombB2" && AddPlayer)
        {
            collision.GetComponent<BombB2>().NeedChange = false;
            collision.GetComponent<BombB2>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;
        }
        else if (collision.tag == "BombB" && AddPlayer)
        {
            collision.GetComponent<BombB>().NeedChange = false;
            collision.GetComponent<BombB>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;
        }
        else if (collision.tag == "EnemyBullet")
        {
            // There is no AddPlayer check here, so even a drifting bomb splits when shot.
            Debug.Log($"{gameObject.name}shooted");
            //根据分裂需求分裂
            splitChild();

        }
        else if (collision.tag == "Enemy" && AddPlayer)
        {
            collision.GetComponent<Enemy>().deLife();
            other.GetComponent<Transform>().parent = transform;
        }
        else if (collision.tag == "EnemyB" && AddPlayer)
        {
            collision.GetComponent<EnemyB>().deLife();
            other.GetComponent<Transform>().parent = transform;
        }
    }
    public void splitChild()
    {
        // The coroutine is started by name, so renaming addCD breaks the cooldown without a
        // compile error.
        StartCoroutine("addCD");
        transform.parent = null;
        NeedChange = true;
        // The drift loops end once the part attaches, so they start again here, one of each.
        StopCoroutine("Move");
        StopCoroutine("MoveRandom");
        StartCoroutine("Move");
        StartCoroutine("MoveRandom");
        AddPlayer = false;
        // Every child is split or let go, from the last, so that none is skipped as they leave.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Transform item = transform.GetChild(i);
            item.SendMessage("splitChild", SendMessageOptions.DontRequireReceiver);
            item.parent = null;
        }
    }
    public IEnumerator addCD()
    {
        justDrop = true;
        yield return new WaitForSeconds(5);
        justDrop = false;
    }
}
