/*
 * Controls a part that drifts and spins until it touches the player, then sticks to the player,
 * heals it a limited number of times and gathers other parts and enemies onto itself. Start
 * launches Move and MoveRandom, and Update runs MoveAndChange while NeedChange is true, so the
 * drift ends once the part attaches. Attaching to the player starts Addlife. splitChild stops it
 * again when the part breaks off through an enemy bullet or a merge. Two other BombB parts
 * attached to one merge all three into the PrefupGradeBombA prefab, and pressing O reloads the
 * running scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BombB : MonoBehaviour
{

    public GameObject kexiao;
    public float F;
    public GameObject Texiao;
    /// <summary>
    /// Counts heals already given. Addlife heals only while this is at most 3, and the count is
    /// never reset, so the limit covers every time the part attaches.
    /// </summary>
    public float AddLifeTime;
    public bool NeedChange = true;
    public float TurnA = 1;
    public float TurnB = 1;
    public GameObject leftBomb;
    public GameObject rightBomb;
    public GameObject PrefupGradeBombA;
    GameObject upGradeBombA;


    public bool AddPlayer = false;
    public bool justDrop = false;

    public GameObject StartBullet;
    private GameObject startbullet;

    Quaternion direct;
    private float moveStep;
    private float turnPhase;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Move");
        StartCoroutine("MoveRandom");

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            // Application.loadedLevel is the index of the current scene, so this restarts the
            // scene from scratch.
            Application.LoadLevel(Application.loadedLevel);
        }

        F = transform.childCount-1;
        if (NeedChange == true)
        {
            MoveAndChange();

        }

    }

    //Move up down left right if it not assembled
    public IEnumerator Move()
    {
        while (NeedChange == true)
        {
            transform.Translate(Vector3.up * moveStep * TurnA, Space.Self);
            transform.Translate(Vector3.right * moveStep * TurnB, Space.Self);
            yield return new WaitForSeconds(0.00001f);

        }
    }

    //Irregular shifting
    public IEnumerator MoveRandom()
    {
        while (NeedChange == true)
        {
            // These are integer ranges, so the values are -1 or 0. Each axis has even odds of
            // either direction.
            float rollA = Random.Range(-1, 1);
            float rollB = Random.Range(-1, 1);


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

            yield return new WaitForSeconds(3);
        }
    }

    //Rotate
    public void MoveAndChange()
    {
        // turnPhase rises by 0.001 per frame, so the rotation advances 1 degree each frame.
        direct = Quaternion.Euler(0, 0, 1000 * turnPhase);

        if (moveStep > 0.1)
        {
            moveStep = 0;
        }
        moveStep = moveStep + 0.001f;
        turnPhase = turnPhase + 0.001f;

        transform.rotation = direct;

    }

    //judge the object's type with tag,Set the couple/help each other functioned
    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("B碰撞");

        // The cooldown check comes first, so during the five seconds nothing reaches the branches
        // below, not even the player or an enemy bullet.
        if (justDrop == true)
        { return; }

        GameObject other = collision.gameObject;

        if (collision.tag == "Player")
        {
            NeedChange = false;

            AddPlayer = true;

            transform.parent = other.GetComponent<Transform>();

            // Healing starts only when the part attaches directly to the player, not when it is
            // gathered onto another part.
            StartCoroutine("Addlife");

        }
        else if ((collision.tag == ("BombB")) && AddPlayer == true)
        {
            // Only an attached part gathers others. The touched part is marked attached and
            // becomes this part's child, so chains move as one and later split as one.
            collision.GetComponent<BombB>().NeedChange = false;
            collision.GetComponent<BombB>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;


            // The first same-kind part is kept as leftBomb. A repeat touch by it changes nothing,
            // and any other same-kind part triggers the merge.
            if (leftBomb == null && rightBomb == null)
            {
                Debug.Log("find tje left");
                leftBomb = collision.gameObject;
            }
            else if (collision.gameObject != leftBomb)
            {
                //set a visualization effect
                Instantiate(kexiao, transform.position,
                Quaternion.Euler(transform.eulerAngles));

                Debug.Log("find tje right");



                rightBomb = collision.gameObject;

                // Splitting all three first releases their children to drift rather than
                // destroying them with the merged parts.
                leftBomb.GetComponent<BombB>().splitChild();
                rightBomb.GetComponent<BombB>().splitChild();
                splitChild();

                // Destroy waits until the end of the frame, so transform still gives a valid
                // position and rotation for the prefab placed below.
                Destroy(leftBomb);
                Destroy(rightBomb);
                Destroy(gameObject);

                //trans to another stage weapon
                upGradeBombA = Instantiate(PrefupGradeBombA, transform.position, Quaternion.Euler(transform.eulerAngles));

            }

        }
        else if ((collision.tag == "BombA") && AddPlayer == true)
        {
            collision.GetComponent<BombA>().NeedChange = false;
            collision.GetComponent<BombA>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;

        }
        else if ((collision.tag == "BombC") && AddPlayer == true)
        {
            collision.GetComponent<BombC>().NeedChange = false;
            collision.GetComponent<BombC>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;

        }
        else if ((collision.tag == "BombA2") && AddPlayer == true)
        {
            collision.GetComponent<BombA2>().NeedChange = false;
            collision.GetComponent<BombA2>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;
        }
        else if ((collision.tag == "BombB2") && AddPlayer == true)
        {
            collision.GetComponent<BombB2>().NeedChange = false;
            collision.GetComponent<BombB2>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;
        }
        else if ((collision.tag == "BombC2") && AddPlayer == true)
        {
            collision.GetComponent<BombC2>().NeedChange = false;
            collision.GetComponent<BombC2>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;
        }
        else if (collision.tag == "EnemyBullet")
        {
            // No AddPlayer check here, so a free part that is hit also shows the effect and
            // splits, restarting its drift.
            Instantiate(Texiao, transform.position,
            Quaternion.Euler(transform.eulerAngles));
            Debug.Log(gameObject.name + "shooted");
            splitChild();

        }
        else if (collision.tag == "Enemy" && AddPlayer == true)
        {

            // The enemy takes damage and is then carried as a child. A later split unparents it
            // along with the other children.
            collision.GetComponent<Enemy>().deLife();
            other.GetComponent<Transform>().parent = transform;

        }
        else if (collision.tag == "EnemyB" && AddPlayer == true)
        {
            collision.GetComponent<EnemyB>().deLife();
            other.GetComponent<Transform>().parent = transform;
        }


    }

    //brake away the object
    public void splitChild()
    {
        StartCoroutine("addCD");
        // A part that leaves the player stops healing it; touching the player again restarts it.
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
            Transform child = transform.GetChild(i);
            // Children that have a splitChild method break away in turn, cascading down the chain.
            // Any other child is only unparented.
            child.SendMessage("splitChild", SendMessageOptions.DontRequireReceiver);
            child.parent = null;
        }

    }

    //cooling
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

            // Trace with AddLifeTime at 0: the first heal comes at once, then one about every 5.1
            // seconds, for counts 0 through 3. That makes four heals and 20 life in all. After
            // that the loop only polls every 0.1 seconds.
            if (AddLifeTime <= 3)
            {
                Debug.Log("加血");
                Player.Instance.PlayerLife = Player.Instance.PlayerLife + 5;
                yield return new WaitForSeconds(5);
                // The count rises only after the wait, so a heal given just before the part splits
                // off is not counted.
                AddLifeTime++;

            }

            yield return new WaitForSeconds(0.1f);

        }
    }


}
