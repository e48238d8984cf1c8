/*
 * Checks how parts join the player and behave once joined. A part that touches the player or an
 * attached part becomes its child, and three of a kind merge into the next grade. A hit frees a
 * part together with its children, and each grade fires, heals or defends. Parts are placed 0.8 to
 * 0.95 units from what they should touch, and Retouch repeats a contact to test the hold that
 * follows a hit.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class PartTests
{
    // Touches the player again, below it: away for a frame, then back.
    static void Retouch(GameObject part)
    {
        // The frame away ends the contact, so coming back counts as a new touch.
        part.transform.position = new Vector3(-30, 0, 0);
        Play(0.02f);
        part.transform.position = new Vector3(0, -0.8f, 0);
        Play(0.02f);
    }

    [Fact]
    public void BombAAttachesPullsInMergesSplitsAndHoldsEnemies()
    {
        Load();
        GameObject first = Place("BombA", 0.8f, 0);
        Play(0.02f);
        Assert.Same(player, first.transform.parent);
        Vector3 attachedAt = first.transform.localPosition;
        Play(0.5f);
        // Once attached, a part keeps its place relative to the player.
        Assert.Equal(0, (first.transform.localPosition - attachedAt).magnitude, 3);

        GameObject second = Place("BombA", 1.7f, 0);
        Play(0.02f);
        // Placed 0.9 units beyond the first part, it attaches to that part, not to the player.
        Assert.Same(first.transform, second.transform.parent);
        GameObject enemy = Place("Enemy", 1.25f, -0.8f);
        Play(0.02f);
        // An enemy touching an attached part is held as that part's child.
        Assert.Same(second.transform, enemy.transform.parent);
        Assert.Equal(90, Player.Instance.PlayerLife);

        Place("BombA", 0.8f, 0.9f);
        Play(0.02f);
        // The third BombA touches the first, and all three merge into one BombA2 at the first
        // part's place, (0.8, 0). The held enemy is let go, not destroyed.
        Assert.Equal(0, Count("BombA"));
        Assert.False(enemy == null);
        Assert.Null(enemy.transform.parent);
        GameObject merged = GameObject.FindGameObjectsWithTag("BombA2").Single();
        Assert.Equal(0, (merged.transform.position - new Vector3(0.8f, 0, 0)).magnitude, 3);

        GameObject shot = Place("BombA", -0.8f, 0);
        Play(0.02f);
        GameObject held = Place("BombA", -1.7f, 0);
        Play(0.04f);
        // The bullet hits shot, which frees both shot and held, its child.
        Place("EnemyBullet", -0.8f, -0.65f);
        Play(0.02f);
        Assert.Null(shot.transform.parent);
        Assert.Null(held.transform.parent);
        Retouch(shot);
        Assert.Null(shot.transform.parent);
        // A touch right after the hit does not reattach the part, but one made five seconds later
        // does.
        Play(5);
        Retouch(shot);
        Assert.Same(player, shot.transform.parent);
    }

    [Fact]
    public void BombA2FiresThreeBulletsFiftyDegreesApartOnceAttached()
    {
        Load();
        Place("BombA2", 0.8f, 0, 30);
        GameObject loose = Place("BombA2", -10, 0);
        Play(0.2f);
        // Only bullets near the attached BombA2 are read. Rounding then % 360 turns a z of 359.6
        // into 0, not 360.
        int[] angles = Object.FindObjectsOfType<Bullect>()
            .Where(b => (b.transform.position - new Vector3(0.8f, 0, 0)).magnitude < 2)
            .Select(b => (int)System.Math.Round(b.transform.eulerAngles.z) % 360).OrderBy(a => a).ToArray();
        // From a 30 degree placement the three shots go at 30, 30+50=80 and 30-50=-20, read as
        // 340. The loose BombA2 fires nothing.
        Assert.Equal(new[] { 30, 80, 340 }, angles);
        Assert.DoesNotContain(Object.FindObjectsOfType<Bullect>(), b => (b.transform.position - loose.transform.position).magnitude < 2);
    }

    [Fact]
    public void BombBHealsFiveEveryFiveSecondsFourTimesAndKeyOReloads()
    {
        Load();
        Player.Instance.PlayerLife = 50;
        GameObject bombB = Place("BombB", 0.8f, 0);
        Play(0.02f);
        // Attaching heals 5 at once, taking life from 50 to 55.
        Assert.Equal(55, Player.Instance.PlayerLife);
        GameObject chained = Place("BombB", 1.7f, 0);
        Play(0.02f);
        Assert.Same(bombB.transform, chained.transform.parent);
        // No heal comes before about 4.9 seconds, and one comes by 5.3. The following 20 seconds
        // bring only two more, so the heals number four in all (on attach and at about 5, 10 and
        // 15 seconds), ending at 70, not 80.
        Play(4.9f);
        Assert.Equal(55, Player.Instance.PlayerLife);
        Play(0.4f);
        Assert.Equal(60, Player.Instance.PlayerLife);
        Play(20);
        Assert.Equal(70, Player.Instance.PlayerLife);

        Player old = Player.Instance;
        // Key O reloads: a new Player with life 100 and no children, and the attached bombB is
        // destroyed.
        Input.keysDown.Add(KeyCode.O);
        Play(0.02f);
        Assert.NotSame(old, Player.Instance);
        Assert.True(bombB == null);
        Assert.Equal(100, Player.Instance.PlayerLife);
        Assert.Equal(0, player.childCount);
    }

    [Fact]
    public void BombB2HealsTenEveryFiveSeconds()
    {
        Load();
        Player.Instance.PlayerLife = 50;
        Place("BombB2", 0.8f, 0);
        Play(0.02f);
        // BombB2 heals 10 on attach and 10 again by 5.3 seconds.
        Assert.Equal(60, Player.Instance.PlayerLife);
        Play(5.3f);
        Assert.Equal(70, Player.Instance.PlayerLife);
    }

    [Fact]
    public void ThreeAttachedBombCMergeIntoBombC2()
    {
        Load();
        GameObject first = Place("BombC", 0.8f, 0);
        Play(0.02f);
        GameObject second = Place("BombC", 1.7f, 0);
        Play(0.02f);
        Assert.Same(first.transform, second.transform.parent);
        GameObject enemy = Place("Enemy", 1.7f, -0.9f);
        Play(0.02f);
        Assert.Same(second.transform, enemy.transform.parent);
        // Touching the first BombC, the third merges all three into one BombC2. The enemy held by
        // the second part survives.
        Place("BombC", 0.8f, 0.9f);
        Play(0.02f);
        Assert.Equal(0, Count("BombC"));
        Assert.Equal(1, Count("BombC2"));
        Assert.False(enemy == null);
    }

    [Fact]
    public void ShotPartFreesEveryChildAndAllOfThemDriftAgain()
    {
        Load();
        GameObject bombB = Place("BombB", -0.8f, 0);
        Play(0.02f);
        GameObject[] children = { Place("BombA", -1.7f, 0), Place("BombA", -0.8f, 0.95f), Place("BombC", -0.8f, -0.95f) };
        Play(0.02f);
        Assert.All(children, c => Assert.Same(bombB.transform, c.transform.parent));
        Play(0.1f);
        // A bullet on the BombB frees it and each of its three children, and in the next half
        // second each of the four moves more than 0.1 units.
        Place("EnemyBullet", -0.8f, 0);
        Play(0.02f);
        GameObject[] freed = children.Append(bombB).ToArray();
        Assert.All(freed, c => Assert.Null(c.transform.parent));
        Vector3[] at = freed.Select(c => c.transform.position).ToArray();
        Play(0.5f);
        Assert.All(freed.Zip(at), p => Assert.True((p.First.transform.position - p.Second).magnitude > 0.1f));

        Load();
        GameObject[] upgraded = { Place("BombA2", 0.8f, 0), Place("BombB2", 0, 0.9f), Place("BombC2", 0, -0.9f) };
        Play(0.02f);
        Assert.All(upgraded, u => Assert.Same(player, u.transform.parent));
        Play(0.1f);
        // Each upgraded part is hit by its own bullet and afterwards drifts, as the base parts do.
        Place("EnemyBullet", 0.8f, 0, -90);
        Place("EnemyBullet", 0, 0.9f);
        Place("EnemyBullet", 0, -0.9f, 180);
        Play(0.02f);
        at = upgraded.Select(u => u.transform.position).ToArray();
        Play(0.5f);
        Assert.All(upgraded.Zip(at), p => Assert.True((p.First.transform.position - p.Second).magnitude > 0.1f));
    }

    [Fact]
    public void BombFiresEveryTwoSecondsAndJoinsItsTransOnTouch()
    {
        Load();
        GameObject bomb = Place("Bomb", -10, 0);
        // Counts only bullets beyond x -5, near the Bomb at -10 and away from the player's shots.
        System.Func<int> shots = () => Object.FindObjectsOfType<Bullect>().Count(b => b.transform.position.x < -5);
        Play(0.1f);
        Assert.Equal(1, shots());
        Play(1.8f);
        // The first shot has left that region by 1.9 seconds, and the next comes by 2.1 seconds,
        // two seconds after the first.
        Assert.Equal(0, shots());
        Play(0.2f);
        Assert.Equal(1, shots());
        bomb.transform.position = new Vector3(0.8f, 0, 0);
        Play(0.02f);
        Assert.Same(player, bomb.transform.parent);
        Assert.False(bomb.GetComponent<Bomb>().NeedChange);
    }

    [Fact]
    public void GunFiresAtOnceThenEveryThreeSecondsAlongThePlayersFacing()
    {
        Load();
        Mouse(5, 0);
        Play(0.02f);
        // The gun fires its first shot right after load.
        Assert.Equal(1, Count("PlayerBullet"));
        Play(2.9f);
        Assert.Equal(0, Count("PlayerBullet"));
        Play(0.2f);
        GameObject bullet = GameObject.FindGameObjectsWithTag("PlayerBullet").Single();
        // The next shot comes between about 2.9 and 3.1 seconds. It points along the player's +x
        // facing, lies on the player's line and is at most 3 units ahead.
        Assert.Equal(1f, bullet.transform.up.x, 3);
        Assert.InRange(bullet.transform.position.y, -0.01f, 0.01f);
        Assert.InRange(bullet.transform.position.x - player.position.x, 0, 3);
    }
}
