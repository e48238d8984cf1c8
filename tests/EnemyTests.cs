/*
 * Checks how the two enemy kinds aim, fire, hold fire, die and drain the player's life, and how an
 * enemy bullet hurts the player, expires and wears down a BombC. Each case loads a fresh scene
 * with waves off, places prefabs at world points, plays frames, and then reads tag counts, effect
 * counts and the player's life.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class EnemyTests
{
    [Fact]
    public void EnemyFacesAndFiresAtThePlayerInRangeDiesAndDrainsLife()
    {
        Load();
        // The 90 degree start faces the enemy toward -x, away from (1, 1, 0), the direction from
        // (-3.5, -3.5) to the origin, so the angle check that follows proves it turned.
        GameObject enemy = Place("Enemy", -3.5f, -3.5f, 90);
        Play(0.02f);
        Assert.InRange(Vector3.Angle(enemy.transform.up, new Vector3(1, 1, 0)), 0, 1);
        Play(0.08f);
        Assert.Equal(1, Count("EnemyBullet"));
        Play(0.5f);
        Assert.Equal(2, Count("EnemyBullet"));
        // At x -20 it is out of range. In the next second both bullets land, so life is 100 less
        // two hits of 10.
        enemy.transform.position = new Vector3(-20, 0, 0);
        Play(1);
        Assert.Equal(0, Count("EnemyBullet"));
        Assert.Equal(80, Player.Instance.PlayerLife);
        enemy.transform.position = new Vector3(-5, 0, 0);
        Play(0.1f);
        Assert.Equal(1, Count("EnemyBullet"));
        // Removed so that this bullet cannot reach the player.
        Object.Destroy(GameObject.FindGameObjectsWithTag("EnemyBullet").Single());

        int effects = Effects();
        enemy.GetComponent<Enemy>().Die();
        Play(0.02f);
        Assert.Equal(effects + 1, Effects());
        // A destroyed object compares equal to null, which is how these cases tell that it is
        // gone.
        Assert.True(enemy == null);

        // Placed out of range so that it has not fired before deLife is called, then moved into
        // range.
        GameObject drained = Place("Enemy", -20, 5);
        Play(0.02f);
        float life = Player.Instance.PlayerLife;
        drained.GetComponent<Enemy>().deLife();
        drained.transform.position = new Vector3(-4, 0, 0);
        Play(4.5f);
        Assert.Equal(0, Count("EnemyBullet"));
        // One deLife costs the player 50 within 4.5 seconds, and the enemy fires nothing
        // meanwhile. It is gone by 5.1 seconds, with no further loss.
        Assert.Equal(life - 50, Player.Instance.PlayerLife);
        Assert.False(drained == null);
        Play(0.6f);
        Assert.True(drained == null);
        Assert.Equal(life - 50, Player.Instance.PlayerLife);
    }

    [Fact]
    public void EnemyBFacesThePlayerAndHoldsFireWhileDraining()
    {
        Load();
        GameObject enemy = Place("EnemyB", -3.5f, -3.5f, 90);
        Play(0.02f);
        Assert.InRange(Vector3.Angle(enemy.transform.up, new Vector3(1, 1, 0)), 0, 1);
        Object.Destroy(GameObject.FindGameObjectsWithTag("EnemyBullet").Single());
        float life = Player.Instance.PlayerLife;
        enemy.GetComponent<EnemyB>().deLife();
        enemy.GetComponent<EnemyB>().deLife();
        // Here each deLife takes 5 at once: two calls take 10.
        Assert.Equal(life - 10, Player.Instance.PlayerLife);
        enemy.transform.position = new Vector3(-20, 0, 0);
        Play(0.1f);
        // Out of range and back in, it fires no bullet within 0.2 seconds, so it is still holding
        // fire.
        enemy.transform.position = new Vector3(-3.5f, -3.5f, 0);
        Play(0.1f);
        Assert.Equal(0, Count("EnemyBullet"));
    }

    [Fact]
    public void EnemyBDiesIntoAnEffectAndOnePart()
    {
        Load();
        GameObject enemy = Place("EnemyB", -10, 0);
        Play(0.02f);
        Vector3 at = enemy.transform.position;
        enemy.GetComponent<EnemyB>().Die();
        Assert.Equal(1, Effects());
        // Dying leaves exactly one part, counted as any object whose tag starts with Bomb, at the
        // enemy's spot.
        Transform[] parts = Object.FindObjectsOfType<Transform>().Where(t => t.tag.StartsWith("Bomb")).ToArray();
        Assert.Single(parts);
        Assert.Equal(0, (parts[0].position - at).magnitude, 3);
        Play(0.02f);
        Assert.Equal(0, Count("EnemyB"));
    }

    [Fact]
    public void PlayerBulletKillsAnEnemyAndGoesPastTwentyFiveUnits()
    {
        Load();
        Place("Enemy", 0, 1.5f);
        Place("EnemyB", 0, 2.5f);
        Play(0.02f);
        GameObject shot = GameObject.FindGameObjectsWithTag("PlayerBullet").Single();
        Play(1);
        Assert.Equal(0, Count("Enemy"));
        Assert.Equal(0, Count("EnemyB"));
        Assert.Equal(2, Effects());
        // The shot passes through both enemies and still exists after that; it is removed within
        // the next second.
        Assert.False(shot == null);
        Play(1);
        Assert.True(shot == null);
    }

    [Fact]
    public void EnemyBulletHurtsThePlayerExpiresAndWearsDownBombC()
    {
        Load();
        Place("EnemyBullet", 0, -0.5f);
        Play(0.02f);
        Assert.Equal(90, Player.Instance.PlayerLife);
        Assert.Equal(1, Effects());
        Assert.Equal(0, Count("EnemyBullet"));

        // A -90 degree turn sends the bullet's up toward +x, away from everything. It lasts
        // between 4.9 and 5.1 seconds.
        Place("EnemyBullet", 10, 0, -90);
        Play(4.9f);
        Assert.Equal(1, Count("EnemyBullet"));
        Play(0.2f);
        Assert.Equal(0, Count("EnemyBullet"));

        GameObject bombC = Place("BombC", -10, 0);
        for (int hits = 1; hits <= 3; hits++)
        {
            // Each bullet is placed on the BombC and used up by the hit. DefendLife starts at 3
            // and goes to 2, then 1, and the third hit destroys the part.
            Place("EnemyBullet", bombC.transform.position.x, bombC.transform.position.y);
            Play(0.04f);
            Assert.Equal(0, Count("EnemyBullet"));
            if (hits < 3) Assert.Equal(3 - hits, bombC.GetComponent<BombC>().DefendLife);
        }
        Assert.True(bombC == null);
    }
}
