/*
 * Spawns two kinds of enemies at random points in a rectangle around the origin every three
 * seconds. Each pass counts the objects tagged Enemy before placing prefEnemy1, and those tagged
 * EnemyB before placing prefEnemy2, topping each kind up toward its own cap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyCreat : MonoBehaviour
{
    public GameObject prefEnemy1;
    public GameObject prefEnemy2;
    /// <summary>
    /// How many of each kind one pass may add; zero or less adds none.
    /// </summary>
    public int enemyCreatSpeed;
    public float mapX;
    public float mapY;

    private int currentEnemyNum = 0;
    /// <summary>
    /// The cap applies to each tag separately, so up to 20 of each kind can exist.
    /// </summary>
    private int maxEnemyNum = 20;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("mEnemyCreat");
    }
    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator mEnemyCreat()
    {
        while (true)
        {
            // The count is taken once before the loop and raised per spawn, so a pass stops at the
            // cap.
            currentEnemyNum = GameObject.FindGameObjectsWithTag("Enemy").Length;
            Debug.Log("currentEnemyNum" + currentEnemyNum);
            for (int i = 0; i < enemyCreatSpeed; i++)
            {
                if (currentEnemyNum >= maxEnemyNum)
                {
                    break;
                }
                // Float Random.Range includes both ends, so points lie within plus or minus mapX
                // and mapY, at z 0.
                Instantiate(prefEnemy1, new Vector3(UnityEngine.Random.Range(-mapX, mapX), UnityEngine.Random.Range(-mapY, mapY), 0), Quaternion.identity);
                currentEnemyNum++;
            }
            // The counter is refreshed for the second kind; with 18 objects tagged EnemyB and
            // enemyCreatSpeed 5, only 2 prefEnemy2 are placed.
            currentEnemyNum = GameObject.FindGameObjectsWithTag("EnemyB").Length;
            Debug.Log("currentEnemyNum" + currentEnemyNum);
            for (int j = 0; j < enemyCreatSpeed; j++)
            {
                if (currentEnemyNum >= maxEnemyNum)
                {
                    break;
                }
                Instantiate(prefEnemy2, new Vector3(UnityEngine.Random.Range(-mapX, mapX), UnityEngine.Random.Range(-mapY, mapY), 0), Quaternion.identity);
                currentEnemyNum++;
            }

            yield return new WaitForSeconds(3.0f);
        }
    }
}
