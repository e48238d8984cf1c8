/*
 * Checks the script runner and the game as a whole: steering the player with the mouse, the HUD
 * texts with the win and lose titles, the timer and its Begin button, both wave spawners, and the
 * effects. Most cases use Scene's helpers, while the first drives Example with text scripts and
 * reads what it writes.
 */
using System.IO;
using System.Linq;
using EpicToonFX;
using UnityEngine;
using Xunit;
using static Scene;

public class GameTests
{
    [Fact]
    public void ScriptRunnerPlaysItsLinesAndStopsOnOneItCannotRead()
    {
        Example.Load();
        StringWriter output = new StringWriter();
        // Comment and blank lines are skipped, and a script that reads fully returns 0. Show
        // writes each HUD text as its name, a colon and the text.
        Assert.Equal(0, Example.Play(new StringReader("# a comment\n\nmouse 600 450\nrun 1\nshow\n"), output));
        Assert.Matches("LifeText: Family:[0-9]+\n", output.ToString());
        Assert.Contains("FoodText: 前进的时间", output.ToString());
        Assert.DoesNotContain("YOU WIN", output.ToString());
        // An unreadable line ends the run with 2, so the show after it never writes. The shared
        // output then holds one time line, from the first script.
        Assert.Equal(2, Example.Play(new StringReader("run 1\nwalk 3\nshow\n"), output));
        Assert.Single(output.ToString().Split('\n'), l => l.StartsWith("time "));
    }

    [Fact]
    public void PlayerFacesTheMouseMovesToWithinOneUnitAndStopsOnceLost()
    {
        Load();
        Mouse(5, 0);
        Play(0.4f);
        // Mouse(5, 0) puts the target at x 5. After 0.4 seconds the player is at x 2, facing +x.
        Assert.Equal(2f, player.position.x, 2);
        Assert.Equal(1f, player.up.x, 3);
        Play(1.6f);
        // It stops 0.8 to 1 unit short of the target. Once isLose is set, it ignores a new target
        // on its other side.
        Assert.InRange(5 - player.position.x, 0.8f, 1f);
        UI.Instance.isLose = true;
        Mouse(-5, 0);
        Play(0.4f);
        Assert.InRange(5 - player.position.x, 0.8f, 1f);
    }

    [Fact]
    public void HudShowsFamilyAndLifeAndTheWinAndLoseTitles()
    {
        Load();
        Assert.Null(GameObject.Find("WinTitle"));
        Assert.Null(GameObject.Find("LoseTitle"));
        Play(0.02f);
        Assert.Equal("Family:0", GameObject.Find("LifeText").GetComponent<UnityEngine.UI.Text>().text);
        // LifeText carries the family count and FamilyText the life, which starts at 100.
        Assert.Equal("LIFE:100", GameObject.Find("FamilyText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Null(GameObject.Find("WinTitle"));
        // Each direct child of the player counts as family. Four children show Family:4 with no
        // title, and a fifth brings WinTitle.
        for (int i = 0; i < 4; i++) new GameObject("Part").transform.parent = player;
        Play(0.02f);
        Assert.Equal("Family:4", GameObject.Find("LifeText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Null(GameObject.Find("WinTitle"));
        new GameObject("Part").transform.parent = player;
        Play(0.02f);
        Assert.NotNull(GameObject.Find("WinTitle"));
        Assert.Null(GameObject.Find("LoseTitle"));
        Player.Instance.PlayerLife = 0;
        Play(0.02f);
        Assert.NotNull(GameObject.Find("LoseTitle"));
    }

    [Fact]
    public void TimerShowsTheSecondsPlayedAndBeginAddsOne()
    {
        Load();
        Play(1);
        string text = GameObject.Find("FoodText").GetComponent<UnityEngine.UI.Text>().text;
        Assert.StartsWith("前进的时间", text);
        // The prefix is five characters, so Substring(5) leaves the seconds: about 1 after one
        // second, and about 2 just after Begin.
        Assert.Equal(1f, float.Parse(text.Substring(5)), 1);
        Example.buttons["Begin"]();
        Play(0.02f);
        Assert.Equal(2f, float.Parse(GameObject.Find("FoodText").GetComponent<UnityEngine.UI.Text>().text.Substring(5)), 1);
    }

    [Fact]
    public void EnemyWavesAddTwoOfEachTypeUpToTwentyOfATag()
    {
        Load();
        // AutoFire and the shot it already fired are removed, so no player bullet can kill wave
        // enemies.
        Object.Destroy(Player.Instance.GetComponent<AutoFire>());
        Play(0.02f);
        Object.Destroy(GameObject.FindGameObjectsWithTag("PlayerBullet").Single());
        Play(0.02f);
        enemyCreat.SetActive(true);
        Play(0.02f);
        Assert.Equal(2, Count("Enemy"));
        Assert.Equal(2, Count("EnemyB"));
        // A second wave comes at about three seconds. Enemy is first filled to 20, far off at x
        // -40, so that wave adds no Enemy but two more EnemyB, four in all.
        Play(2.9f);
        while (Count("Enemy") < 20) Place("Enemy", -40, 0);
        Play(0.1f);
        Assert.Equal(20, Count("Enemy"));
        Assert.Equal(4, Count("EnemyB"));
    }

    [Fact]
    public void PartWavesAddOneOfEachPartUntilTwentyBombA()
    {
        Load();
        creatFamily.SetActive(true);
        Play(0.02f);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Count("BombA"), Count("BombB"), Count("BombC") });
        // With 20 BombA, three seconds later none of the three part counts has grown.
        for (int i = 0; i < 19; i++) Place("BombA", -40, 0);
        Play(3);
        Assert.Equal(new[] { 20, 1, 1 }, new[] { Count("BombA"), Count("BombB"), Count("BombC") });
    }

    [Fact]
    public void EffectsFadeTheirLightRandomizePitchAndTurn()
    {
        Load();
        GameObject[] effects = Enumerable.Range(0, 5).Select(i => Place("Effect", 10, 0)).ToArray();
        Play(0.1f);
        // The first effect's light is still 1 at 0.1 seconds and removed by 0.22 seconds, and it
        // has turned to 90 degrees by 0.5 seconds.
        Assert.Equal(1f, effects[0].GetComponent<Light>().intensity, 3);
        Assert.All(effects, e => Assert.InRange(e.GetComponent<AudioSource>().pitch, 0.9f, 1.1f));
        // Pitch is random in 0.9 to 1.1, and at least one of the five differs from 1.
        Assert.Contains(effects, e => e.GetComponent<AudioSource>().pitch != 1);
        Play(0.12f);
        Assert.Null(effects[0].GetComponent<Light>());
        Play(0.28f);
        Assert.Equal(90f, effects[0].transform.eulerAngles.z, 1);

        StringWriter log = new StringWriter();
        TextWriter error = System.Console.Error;
        // Error output is captured, then restored before any assert, so a failing case does not
        // leave it redirected.
        System.Console.SetError(log);
        GameObject dark = new GameObject("Dark");
        dark.AddComponent<ETFXLightFade>();
        Play(0.1f);
        System.Console.SetError(error);
        Assert.Contains("No light object found on Dark", log.ToString());
        // A fade on an object without a Light reports this by the object's name instead of
        // throwing.
        Assert.DoesNotContain("Exception", log.ToString());
    }
}
