/*
 * Drives an enemy that moves forward along its up axis and, while wandering, turns a random amount
 * each second. Each frame Update measures the gap to the object named Player. Within fireDistance
 * but beyond walkAroundDistance, the enemy stops wandering, snaps to face the player and starts a
 * bullet loop. Beyond fireDistance it stops firing and resumes wandering. The IsRotate and IsFire
 * flags keep each loop from starting twice, and both loops are started and stopped by the same
 * name strings. deLife halts the enemy and drains the player before destroying it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour {
    // 风灵消失与出现的特效的射击结构
    public GameObject kexiao;

    // 速度
    public float speed;

    // 子弹的Prefab物体
    public GameObject prefBullet;

    // 角色Player方位将参考它转向
    private Transform player;

    // 该方向用于朝向主角并射击
    private Vector3 directionToPlayer;

    // 在主角进入这个范围内便开始射击
    public float fireDistance;

    // 主角会警戒的距离
    public float walkAroundDistance;

    // 方向是否将旋转
    private bool IsRotate;

    // 方向是否射击
    private bool IsFire;

    // 是否已开始扣血
    private bool IsDeLife;
    
    public int addTime = 5;
    /// <summary>
    /// Needs a scene object named Player; the lookup happens once, here.
    /// </summary>
    void Start () {
        // 一开始就开始旋转
        StartCoroutine("Rotate");
        // 状态表示初始化为旋转
        IsRotate = true;
        // 状态表示初始化不射击
        IsFire = false;
        // 标记主角的位置
        player = GameObject.Find("Player").GetComponent<Transform>();
    }

    /// <summary>
    /// At or inside walkAroundDistance, or at exactly fireDistance, neither branch runs, so the
    /// enemy neither moves nor changes its loops.
    /// </summary>
    private void Update()
    {
        // 让方向前往主角
        directionToPlayer = player.position - transform.position;
        // 每当进入主角警戒的范围时，便开始射击
        if (directionToPlayer.magnitude < fireDistance&& directionToPlayer.magnitude > walkAroundDistance)
        {
            // 其方向缓慢朝主角移动将靠近主角
            this.transform.Translate(0, speed * Time.deltaTime, 0);

            // 停止转向
            StopCoroutine("Rotate");
            IsRotate = false;
            // 从该向量中转身朝向主角，通过二者向量叉积将实现方向的判断
            int sign = (transform.up.x * directionToPlayer.y - transform.up.y * directionToPlayer.x > 0) ? 1 : -1;
            // 所转的角度
            this.transform.Rotate(0, 0, sign * Vector3.Angle(directionToPlayer, transform.up));
            // 判断是否射击，扣血时不射击
            if (IsFire == false && IsDeLife == false)
            {
                // 否认开始射击
                StartCoroutine("Fire");
                IsFire = true;
            }
        }
        else if (directionToPlayer.magnitude > fireDistance)
        {
            // 其方向缓慢朝主角移动将靠近主角
            this.transform.Translate(0, speed * Time.deltaTime, 0);

            // 停止射击
            StopCoroutine("Fire");
            IsFire = false;
            // 判断是否旋转
            if (IsRotate == false)
            {
                // 开始旋转
                StartCoroutine("Rotate");
                IsRotate = true;
            }
        }
    }
    public IEnumerator Rotate()
    {
        while (true)
        {
            transform.Rotate(0, 0, Random.Range(-90.0f, 90.0f));
            // 至少要紧随一秒转身
            yield return new WaitForSeconds(1.0f);
        }
    }
    // 射击
    public IEnumerator Fire()
    {
        while (true)
        {
            // 每0.5秒射击一次
            Instantiate(prefBullet, transform.position, Quaternion.Euler(transform.eulerAngles));
            yield return new WaitForSeconds(0.5f);
        }
    }
    // 妖怪爆炸并消失
    public void Die()
    {
        // 用Instantiate动态创造出一个爆炸效果
        Instantiate(kexiao, transform.position, Quaternion.Euler(transform.eulerAngles));
        
        // 消除妖怪对象
        Destroy(gameObject);
    }
    public void deLife()
    {
        // With speed at zero Update still runs, but Translate no longer moves the enemy, and
        // Update does not restart Fire. Only the first contact starts the drain.
        speed = 0;
        StopCoroutine("Fire");
        if (IsDeLife == false)
        {
            StartCoroutine("DeLife");
            IsDeLife = true;
        }
    }

    public IEnumerator DeLife()
    {
        int t = 0;
        // With addTime 5, GetHurt1 runs at about 0, 1, 2, 3 and 4 seconds, and the enemy is
        // destroyed one second after the last hit.
        while (t < addTime)
        {
            Player.Instance.GetHurt1();
            t++;
            yield return new WaitForSeconds(1f);
        }
        Destroy(this.gameObject);
    }
}
