using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wanders with one-second random turns while the player is out of range, then steers toward the
/// player and fires every two seconds once inside the firing band.
/// </summary>
public class EnemyB : MonoBehaviour
{
    public GameObject Bomb1;
    public GameObject Bomb2;
    public GameObject Bomb3;
    

    public GameObject Texiao;
    private GameObject bombr;

    public float speed = 0f;
    public GameObject prefBullet;

    private Transform player;
    private Vector3 directionToPlayer;
    public float fireDistance = 0f;
    public float walkAroundDistance = 0f;
    private bool IsRotate = false;
    private bool IsFire = false;
    private bool IsDeLife = false;

    public int addTime = 5;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Rotate");
        IsRotate = true;
        IsFire = false;
        player = GameObject.Find("Player").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        directionToPlayer = player.position - transform.position;
        if (directionToPlayer.magnitude < fireDistance && directionToPlayer.magnitude > walkAroundDistance)
        {
            transform.Translate(0, speed * Time.deltaTime, 0);
            // Coroutines started by name must be stopped by the same string; renaming Rotate or
            // Fire without updating these calls leaves them running.
            StopCoroutine("Rotate");
            IsRotate = false;

            // The sign is the z of the cross product of up and the direction, so the turn goes
            // toward the player.
            int rotateDir = transform.up.x * directionToPlayer.y - transform.up.y * directionToPlayer.x > 0 ? 1 : -1;
            // Turns by the full angle each frame, so the enemy snaps toward the player rather than
            // easing round.
            transform.Rotate(0, 0, rotateDir * Vector3.Angle(directionToPlayer, transform.up));

            // A draining enemy stays frozen and does not fire again.
            if (!IsFire && !IsDeLife)
            {
                StartCoroutine("Fire");
                IsFire = true;
            }

        }
        else if (directionToPlayer.magnitude > fireDistance)
        {
            transform.Translate(0, speed * Time.deltaTime, 0);
            StopCoroutine("Fire");
            IsFire = false;
            if (!IsRotate)
            {
                StartCoroutine("Rotate");
                IsRotate = true;
            }
        }
    }

    public IEnumerator Rotate()
    {
        while (true)
        {
            transform.Rotate(0, 0, Random.Range(-90f, 90f));
            yield return new WaitForSeconds(1.0f);
        }
    }
    public IEnumerator Fire()
    {
        while (true)
        {
            Instantiate(prefBullet, transform.position, Quaternion.Euler(transform.eulerAngles));
            yield return new WaitForSeconds(2.0f);
        }
    }
    public void Die()
    {
        Instantiate(Texiao, transform.position, Quaternion.Euler(transform.eulerAngles));
        // Destroy is deferred to the end of the frame, so the transform below is still readable.
        Destroy(gameObject);
        // The int overload of Random.Range excludes the max, giving 0 to 3: 0 and 1 pick Bomb1, 2
        // picks Bomb2, 3 picks Bomb3.
        float roll = Random.Range(0, 4);
        Debug.Log(roll);
        if (roll <= 1f)
        {
            bombr = Instantiate(Bomb1, transform.position, Quaternion.Euler(transform.eulerAngles));
        }
        else if (roll > 1f && roll < 3f)
        {
            bombr = Instantiate(Bomb2, transform.position, Quaternion.Euler(transform.eulerAngles));
        }
        else
        {
            bombr = Instantiate(Bomb3, transform.position, Quaternion.Euler(transform.eulerAngles));
        }

    }
    /// <summary>
    /// Freezes the enemy and drains 10 life per second from the player for addTime seconds; with 5
    /// that is 50 life before the enemy is removed. Only the first contact starts the drain.
    /// </summary>
    public void deLife()
    {
        speed = 0f;
        StopCoroutine("Fire");
        if (!IsDeLife)
        {
            StartCoroutine("DeLife");
            IsDeLife = true;
        }
    }
    public IEnumerator DeLife()
    {
        int t = 0;
        while (t < addTime)
        {
            Player.Instance.GetHurt1();
            t++;
            yield return new WaitForSeconds(1.0f);
        }
        Destroy(gameObject);
    }
}
