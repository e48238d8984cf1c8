using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A floating weapon part that drifts and spins until it touches the player, then attaches and
/// chains other parts onto itself. Three BombA parts merge into the upgraded prefab.
/// </summary>
public class BombA : MonoBehaviour
{

    public GameObject kexiao;

    public GameObject Texiao;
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
    Animator ani;
    
    // Start is called before the first frame update
    void Start()
    {
        // The movement coroutines loop only while NeedChange is true, so they end once this part
        // attaches.
        StartCoroutine("Move");
        StartCoroutine("MoveRandom");
        // Fire is not gated on attachment, so this part shoots every 4 seconds even while
        // drifting.
        StartCoroutine(Fire());
        
        ani = gameObject.GetComponent<Animator>();
        Debug.Log(ani==null?"null":"ok");

    }

    // Update is called once per frame
    void Update()
    {
        if (NeedChange == true)
        {
            MoveAndChange();

        }
        
    }

    /// <summary>
    /// The near-zero wait resumes the loop about once per frame. Step size comes from moveStep,
    /// which MoveAndChange ramps up each frame.
    /// </summary>
    public IEnumerator Move()
    {
        while (NeedChange == true)
        {
            transform.Translate(Vector3.up * moveStep * TurnA, Space.Self);
            transform.Translate(Vector3.right * moveStep * TurnB, Space.Self);
            yield return new WaitForSeconds(0.00001f);

        }
    }

    public IEnumerator MoveRandom()
    {
        while (NeedChange == true)
        {
            // Integer Random.Range excludes the upper bound, so these are -1 or 0. Each axis
            // therefore flips direction with even odds every 3 seconds.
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

    // Turn and rotate
    public void MoveAndChange()
    {
        // Each frame adds 0.001 to turnPhase, 1 degree more of spin, so the rotation keeps
        // turning at a steady rate.
        direct = Quaternion.Euler(0, 0, 1000 * turnPhase);

        // The speed moveStep climbs by 0.001 per frame and resets to 0 past 0.1, which gives a
        // cycle of about 101 frames.
        if (moveStep > 0.1)
        {
            moveStep = 0;
        }
        moveStep = moveStep + 0.001f;
        turnPhase = turnPhase + 0.001f;

        transform.rotation = direct;
        
    }

    // judge the object's type with tag,Set the couple/help each other functioned
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Right after breaking away, the part ignores all triggers for 5 seconds, so it cannot
        // reattach to what it just left.
        if (justDrop == true)
        { return; }

        GameObject other = collision.gameObject;

        if (collision.tag == "Player")
        {
            NeedChange = false;

            AddPlayer = true;

            transform.parent = other.GetComponent<Transform>();

        }
        else if ((collision.tag == ("BombA") )  && AddPlayer ==true)
        {
            collision.GetComponent<BombA>().NeedChange = false;
            collision.GetComponent<BombA>().AddPlayer = true;
            other.GetComponent<Transform>().parent = transform;


            // The first matching part is stored as leftBomb. Any later, other part triggers the merge.
            if (leftBomb == null && rightBomb == null)
            {
                Debug.Log("find tje left");
                leftBomb = collision.gameObject;
            }
            else if (collision.gameObject != leftBomb)
            {
                Instantiate(kexiao, transform.position,
                Quaternion.Euler(transform.eulerAngles));

                Debug.Log("find tje right");

                

                rightBomb = collision.gameObject;

                // All three parts are detached before they are destroyed, so their children fall
                // loose and the familyNum counter is decremented once each.
                leftBomb.GetComponent<BombA>().splitChild();
                rightBomb.GetComponent<BombA>().splitChild();
                splitChild();

                Destroy(leftBomb);
                Destroy(rightBomb);
                Destroy(gameObject);

                // Destroy takes effect at the end of the frame, so this object's transform can
                // still be read here for the upgrade's position.
                upGradeBombA = Instantiate(PrefupGradeBombA, transform.position,Quaternion.Euler(transform.eulerAngles));

                
               

            }

        }
        else if ((collision.tag == "BombB") && AddPlayer == true)
        {
            collision.GetComponent<BombB>().NeedChange = false;
            collision.GetComponent<BombB>().AddPlayer = true;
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
            Instantiate(Texiao, transform.position,Quaternion.Euler(transform.eulerAngles));
            Debug.Log(gameObject.name + "shooted");
            splitChild();
            
        }
        else if (collision.tag == "Enemy" && AddPlayer ==true)
        {
            Debug.Log("A年了吗？");
            collision.GetComponent<Enemy>().deLife();
            other.GetComponent<Transform>().parent = transform;
            
        }

        else if (collision.tag == "EnemyB" && AddPlayer == true)
        {
            collision.GetComponent<EnemyB>().deLife();

            

            other.GetComponent<Transform>().parent = transform;

        }

       

        // familyNum counts attached pieces across the game. Every non-enemy, non-bullet trigger of
        // an attached part adds one, including repeat touches, while splitChild subtracts one.
        if ((collision.tag != "EnemyBullet")&&(collision.tag !="Enemy")&& (collision.tag != "EnemyB") && (collision.tag != "PlayerBullet") && AddPlayer == true)
        {
            int staticsNum = PlayerPrefs.GetInt("familyNum");
            PlayerPrefs.SetInt("familyNum", (staticsNum += 1));
            Debug.Log("++++++++"+staticsNum);

        }

    }

    //start fired
    public IEnumerator Fire()
    {
        while (true)
        {

            startbullet = Instantiate(StartBullet, transform.position,
                Quaternion.Euler(transform.eulerAngles));

            yield return new WaitForSeconds(4);
        }
    }

    //Brake away the object
    public void splitChild()
    {
        // This is started by name, so the coroutine method must keep the name addCD.
        StartCoroutine("addCD");
        int staticsNum = PlayerPrefs.GetInt("familyNum");
        PlayerPrefs.SetInt("familyNum", (staticsNum -= 1));
        Debug.Log("--------" + staticsNum);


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
            child.SendMessage("splitChild", SendMessageOptions.DontRequireReceiver);
            child.parent = null;
        }

    }
	
    //Cooling
    public IEnumerator addCD()
    {
        justDrop = true;

        yield return new WaitForSeconds(5);

        justDrop = false;
    }

}
