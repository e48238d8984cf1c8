/*
 * Spawns bombs at random points inside the map bounds, in a loop started once from Start that
 * repeats every 3 seconds. Each pass counts tagged objects and, while that count is under the cap,
 * creates one of each of three prefabs per iteration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreatFamily : MonoBehaviour
{
    public GameObject Bomb1;    //敌机预制体
    public GameObject Bomb2;    //敌机预制体
    public GameObject Bomb3;    //敌机预制体
    public int enemyCreatSpeed;
    public float mapX;
    public float mapY;
    private int currentEnemyNum;    //当前敌机数量
    private int maxEnemyNum=20;     //最大敌机数量
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("mEnemyCreat");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// 生成敌机的方法
    /// </summary>
    public IEnumerator mEnemyCreat()
    {
        while (true)
        {
            // Only objects tagged BombA count toward the cap of 20.
            currentEnemyNum = GameObject.FindGameObjectsWithTag("BombA").Length;
            Debug.Log("currentEnemyNum" + currentEnemyNum);
            // The count is not refreshed inside this loop, so with enemyCreatSpeed 2 and 19
            // counted, both iterations run and six objects spawn.
            for (int i = 0; i < enemyCreatSpeed && currentEnemyNum < maxEnemyNum; i++)
            {
                // Each prefab gets its own random point in [-mapX, mapX] by [-mapY, mapY] at z 0.
                Instantiate(Bomb3, new Vector3(UnityEngine.Random.Range(-mapX,mapX),UnityEngine.Random.Range(-mapY,mapY),0), Quaternion.identity);
                Instantiate(Bomb1, new Vector3(UnityEngine.Random.Range(-mapX, mapX), UnityEngine.Random.Range(-mapY, mapY), 0), Quaternion.identity);
                Instantiate(Bomb2, new Vector3(UnityEngine.Random.Range(-mapX, mapX), UnityEngine.Random.Range(-mapY, mapY), 0), Quaternion.identity);
            }
            yield return new WaitForSeconds(3);
        }
    }
}
