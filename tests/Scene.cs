using System;
using EpicToonFX;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scene for a case, places its prefabs and plays frames.
static class Scene
{
    public static GameObject enemyCreat;
    public static GameObject creatFamily;

    // Without waves until a case starts them, so that it has only the objects it places.
    public static void Load()
    {
        Example.Load();
        enemyCreat = GameObject.Find("EnemyCreat");
        creatFamily = GameObject.Find("CreatFamily");
        enemyCreat.SetActive(false);
        creatFamily.SetActive(false);
    }

    public static void Play(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) PlayerLoop.Frame();
    }

    public static GameObject Place(string prefab, float x, float y, float angle = 0)
    {
        return UnityEngine.Object.Instantiate(Example.prefabs[prefab], new Vector3(x, y, 0), Quaternion.Euler(0, 0, angle));
    }

    // The mouse on a world point: 30 pixels a unit around the centre of the screen.
    public static void Mouse(float x, float y)
    {
        Input.mousePosition = new Vector3(400 + x * 30, 300 + y * 30, 0);
    }

    public static int Count(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag).Length;
    }

    public static int Effects()
    {
        return UnityEngine.Object.FindObjectsOfType<ETFXLightFade>().Length;
    }

    public static Transform player { get { return Player.Instance.transform; } }
}
