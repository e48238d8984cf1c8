using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Pickup that drifts until it touches the player, then joins the cluster. Three BombB2 meeting
/// inside the cluster merge into PrefupGradeBombA.
/// </summary>
public class BombB2 : MonoBehaviour
{
    public float F;
    public GameObject Texiao;
    public float AddLifeTime;
    public GameObject leftBomb;
    public GameObject rightBomb;
    public GameObject PrefupGradeBombA;
    private GameObject upGradeBombA;
    /// <summary>
    /// 本人是否加入
    /// </summary>
    public bool AddPlayer;
    public bool justDrop;
    //本人是否需要改变方向
    public bool NeedChange = true;
    public float TurnA = 1;
    public float TurnB = 1;
    public GameObject StartBullet;
    private GameObject startbullet;
    private Quaternion direct;
    private float moveStep = 0;
    private float turnPhase = 0;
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
        F = (transform.childCount-1);
        if (NeedChange)
        {
            MoveAndChange();
        }
    }
    public IEnumerator Move()
    {
        // A wait this short still resumes on the next frame, so the drift steps once per frame by
        // the current moveStep. The loop ends once the bomb attaches.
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
            // Only the turn signs change here, not moveStep or turnPhase. Integer
            // Range excludes the upper bound, so the roll is -1 or 0 and each sign flips with even
            // odds every 3 seconds.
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

        // turnPhase grows 0.001 per frame, so 1000 * turnPhase turns it 1 degree a frame. Move
        // translates in local space, so the path curves with it.
        direct = Quaternion.Euler(new Vector3(0, 0, 1000f * turnPhase));
        // moveStep ramps 0.001, 0.002, and so on, then drops to 0 once past 0.1, about every 100
        // frames.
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
        // For 5 seconds after a split every contact is ignored, so the bomb cannot stick straight
        // back to the cluster it left.
        if (justDrop)
            return;

        GameObject other = collision.gameObject;
        if (collision.tag == "Player")
        {
            // Each touch of the player starts the heal loop, which splitChild stops.
            StartCoroutine("Addlife");
            NeedChange = false;
            AddPlayer = true;
            transform.parent = other.GetComponent<Transform>();
        }
        else if (collision.tag == "BombB2" && AddPlayer)
        {
            // Only a bomb already in the cluster pulls others in. The other's flags are set before
            // it is reparented under this one.
            collision.GetComponent<BombB2>().NeedChange = false;
            collision.GetComponent<BombB2>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;
            // The first matching BombB2 is remembered. The next one, whenever it arrives, makes
            // three and triggers the merge.
            if (leftBomb == null && rightBomb == null)
            {
                Debug.Log("find tje left");
                leftBomb = collision.gameObject;
            }
            else if (collision.gameObject != leftBomb)
            {
                Debug.Log("find tje right");
                rightBomb = collision.gameObject;
                // Each of the three is split first so it leaves the cluster before being
                // destroyed. Destroying a parent also destroys children still under it.
                leftBomb.GetComponent<BombB2>().splitChild();
                rightBomb.GetComponent<BombB2>().splitChild();
                splitChild();
                Destroy(leftBomb);
                Destroy(rightBomb);
                Destroy(gameObject);
                // Destroy only takes effect at the end of the frame, so transform is still
                // readable here.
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
        else if (collision.tag == "BombB" && AddPlayer)
        {
            collision.GetComponent<BombB>().NeedChange = false;
            collision.GetComponent<BombB>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;
        }
        else if (collision.tag == "BombC2" && AddPlayer)
        {
            collision.GetComponent<BombC2>().NeedChange = false;
            collision.GetComponent<BombC2>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;
        }
        else if (collision.tag == "EnemyBullet")
        {
            // This branch does not check AddPlayer, so a drifting bomb also reacts to a bullet.
            Instantiate(Texiao, transform.position, Quaternion.Euler(transform.eulerAngles));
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
        StopCoroutine("Addlife");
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
    public IEnumerator Addlife()
    {
        while (true)
        {
            // With AddLifeTime at 0, this adds 10 life four times, at about 0, 5.1, 10.2 and 15.3
            // seconds. After that it keeps polling every 0.1 seconds without healing.
            if (AddLifeTime <= 3)
            {
                Debug.Log("加血");
                Player.Instance.PlayerLife += 10;
                yield return new WaitForSeconds(5);
                AddLifeTime++;

            }
            yield return new WaitForSeconds(0.1f);
        }

    }
}
