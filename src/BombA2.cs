/*
 * Controls a part that drifts and spins on its own until it touches the player, then sticks to the
 * player, pulls other parts and enemies onto itself as children, and fires a three-way spread.
 * Start launches the Move and MoveRandom loops, and Update runs MoveAndChange, so the part drifts
 * while NeedChange is true. OnTriggerEnter2D clears NeedChange and sets AddPlayer when the part
 * attaches, which ends the drift and lets Fire shoot. An enemy bullet makes the part break off
 * through splitChild, which also sets a five second cooldown in justDrop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BombA2 : MonoBehaviour
{

    public float F;
    public GameObject Texiao;
    /// <summary>
    /// True while the part drifts free. Attaching sets it false, which ends the Move and MoveRandom
    /// loops at their next check and switches Fire on.
    /// </summary>
    public bool NeedChange = true;
    public float TurnA = 1;
    public float TurnB = 1;
    /// <summary>
    /// Holds the first same-kind part attached to this one. rightBomb is set only when the merge
    /// happens, so both being null means no part is waiting yet.
    /// </summary>
    public GameObject leftBomb;
    public GameObject rightBomb;
    public GameObject PrefupGradeBombA;
    GameObject upGradeBombA;


    public bool AddPlayer = false;
    /// <summary>
    /// addCD holds this true for five seconds after splitChild, and every trigger is ignored
    /// meanwhile, so a part that just broke off cannot reattach or be hit again at once.
    /// </summary>
    public bool justDrop = false;

    public GameObject StartBullet;
    private GameObject startbullet,startbullet1,startbullet2,startbullet3;

    Quaternion direct;
    private float moveStep;
    private float turnPhase;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Move");
        StartCoroutine("MoveRandom");
        StartCoroutine(Fire());
    }

    // Update is called once per frame
    void Update()
    {
        // Child count minus one: a part with no children reads -1, and a part with two children
        // reads 1.
        F = transform.childCount-1;
        if (NeedChange == true)
        {
            MoveAndChange();

        }
		
    }

    //Move up down left right if it not assembled
    public IEnumerator Move()
    {
        // The near-zero wait steps the movement about once per frame. The loop stops once the part
        // attaches, until splitChild starts it again.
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
            // These are integer ranges, so the values are -1 or 0, giving even odds for each turn
            // direction.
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
        // With turnPhase growing by 0.001 each frame, the part spins 1 degree per frame.
        direct = Quaternion.Euler(0, 0, 1000 * turnPhase);

        // Speed ramps from 0.001 up to just past 0.1. It then drops to 0, and the add below makes
        // it 0.001 again.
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
        Debug.Log("abc");
        if (justDrop == true)
        { return; }


        GameObject other = collision.gameObject;

        // The player branch needs no AddPlayer check. The part becomes a child of the player, so
        // it follows the player from then on.
        if (collision.tag == "Player")
        {
            NeedChange = false;

            AddPlayer = true;

            transform.parent = other.GetComponent<Transform>();

        }
        else if ((collision.tag == ("BombA2")) && AddPlayer == true)
        {
            // Only an attached part gathers others. The touched part is marked attached and made a
            // child of this one, so chains form and move as one.
            collision.GetComponent<BombA2>().NeedChange = false;
            collision.GetComponent<BombA2>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;


            // A repeat touch by the part already kept as leftBomb does nothing more. Any other
            // same-kind part triggers the merge.
            if (leftBomb == null && rightBomb == null)
            {
                Debug.Log("find tje left");
                leftBomb = collision.gameObject;
            }
            else if (collision.gameObject != leftBomb)
            {
                Debug.Log("find tje right");



                rightBomb = collision.gameObject;

                // All three are split first, so their own children are released to drift rather
                // than destroyed with them.
                leftBomb.GetComponent<BombA2>().splitChild();
                rightBomb.GetComponent<BombA2>().splitChild();
                splitChild();

                // Destroy takes effect at the end of the frame. transform can therefore still be
                // read below to place the upgraded prefab at this part's position and rotation.
                Destroy(leftBomb);
                Destroy(rightBomb);
                Destroy(gameObject);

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
        else if ((collision.tag == "BombB") && AddPlayer == true)
        {
            collision.GetComponent<BombB>().NeedChange = false;
            collision.GetComponent<BombB>().AddPlayer = true;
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
            // There is no AddPlayer check here, so a free part hit by an enemy bullet also shows
            // the effect and runs splitChild.
            Instantiate(Texiao, transform.position, Quaternion.Euler(transform.eulerAngles));
            Debug.Log("sdadasdasdasdasdasdasdasdasd");
            Debug.Log(gameObject.name + "shooted");
            splitChild();

        }
        else if (collision.tag == "Enemy" && AddPlayer == true)
        {
            collision.GetComponent<Enemy>().deLife();
            other.GetComponent<Transform>().parent = transform;

        }
        else if (collision.tag == "EnemyB" && AddPlayer == true)
        {
            collision.GetComponent<EnemyB>().deLife();



            other.GetComponent<Transform>().parent = transform;

        }

        
    }

    //start fire with 3 direction
    public IEnumerator Fire()
    {
        while (true)
        {
            // A free part only polls every 0.1 seconds. An attached part fires a volley, waits 2
            // seconds, then polls once more before the next volley.
            if (NeedChange == false)
            {
                //equa angle
                startbullet1 = Instantiate(StartBullet, transform.position,
               Quaternion.Euler(transform.eulerAngles));

                //more 50 angle
                Vector3 add = new Vector3(0, 0, 50);
                Vector3 jian = new Vector3(0, 0, 50);
                // Spread example: for a part at z 30 degrees, the three bullets leave at 30, 80
                // and -20 degrees, the last being the same as 340.
                add += transform.eulerAngles;
                startbullet1 = Instantiate(StartBullet, transform.position,
               Quaternion.Euler(add));




                //less 50 angle
                jian = transform.eulerAngles - jian;
                startbullet1 = Instantiate(StartBullet, transform.position,
               Quaternion.Euler(jian));

                yield return new WaitForSeconds(2);
            }

            yield return new WaitForSeconds(0.1f);

        }
    }

	
    //brake away the object
    public void splitChild()
    {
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
            Transform child = transform.GetChild(i);
            // Each child that has a splitChild method breaks away in turn, so the split cascades
            // down the chain. Other children, such as a carried enemy, are only unparented.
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
}
