using System.IO;
using EpicToonFX;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectTests
{
    static void Play(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds / Time.deltaTime); i++) PlayerLoop.Frame();
    }

    [Fact]
    public void LightFadeDimsTheLightOverItsLifeThenRemovesIt()
    {
        GameObject flash = new GameObject("Flash");
        flash.AddComponent<Light>().intensity = 2;
        flash.AddComponent<ETFXLightFade>().life = 0.2f;
        Play(0.1f);
        Assert.Equal(1f, flash.GetComponent<Light>().intensity, 3);
        Play(0.12f);
        Assert.Null(flash.GetComponent<Light>());

        StringWriter log = new StringWriter();
        TextWriter error = System.Console.Error;
        System.Console.SetError(log);
        GameObject dark = new GameObject("Dark");
        dark.AddComponent<ETFXLightFade>();
        Play(0.1f);
        System.Console.SetError(error);
        Assert.Contains("No light object found on Dark", log.ToString());
        Assert.Single(Object.FindObjectsOfType<ETFXLightFade>(), f => f.gameObject == dark);
    }
}
