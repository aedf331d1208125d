/*
 * Plays levels through the Game test driver and checks how objects inside a level behave: barrels,
 * crates, mirrors, magnets, moving platforms, switches and each kind of shot. Each test builds a
 * Game in a using block and loads a level with PlayLevel. It then feeds aim, wait and click
 * commands through Run and inspects the scene with Host.Find, Game.Find and FindObjectsOfType.
 * Restart is called between scenarios within one test, before the next PlayLevel. BouncesUntilGone
 * steps frames by hand so it can watch one shot closely.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectTests
{
    /// <summary>Fires one shot and counts its bounces (sudden turns of its vertical speed) until it is gone.</summary>
    private static int BouncesUntilGone(Game g, string aim)
    {
        g.Run(aim);
        // The last Projectile in the found array is treated as the shot just fired.
        var shot = Object.FindObjectsOfType<Projectile>().Last();
        int bounces = 0;
        float vy = shot.rigidbody.velocity.y;
        // Steps at most 2000 frames, and stops sooner once the shot is destroyed, since a
        // destroyed Unity object tests false.
        for (int i = 0; i < 2000 && shot; i++)
        {
            Host.Frame();
            // A bounce is a sign change of vertical speed between frames, counted only when the
            // previous speed was above 2, so a slow turn at the top of an arc is ignored; for
            // example vy of -8 then +6 gives -48 and counts, while a hit that destroys the shot is
            // not counted.
            if (shot && shot.rigidbody.velocity.y * vy < 0 && System.Math.Abs(vy) > 2) bounces++;
            // Checked again because the frame just run may have destroyed the shot.
            if (shot) vy = shot.rigidbody.velocity.y;
        }
        return bounces;
    }

    [Fact]
    public void BarrelsChainAndKillZombiesInRange()
    {
        using var g = new Game();
        g.PlayLevel(1, 3).Run(Game.Aim(2, -6));
        // Waits up to 100 frames for the first Explosion clone to appear.
        for (int i = 0; i < 100 && !Host.Find("Explosion(Clone)"); i++) Host.Frame();
        g.Run("wait 0.2");
        // A red channel near full on the first flash effect shows the explosion flash is still
        // visible 0.2 seconds later.
        Assert.True(LevelBackground.instance.flashEffects[0].color.r > 0.95f);
        g.Run("wait 1.3");
        Assert.Empty(Object.FindObjectsOfType<Barrel>());
        // After the chain, 1500 points and one zombie left show the blasts reached only zombies in
        // range.
        Assert.Equal(1500, ScoreManager.GetScore());
        Assert.Equal(1, ZombieManager.GetZombieCount());
        Assert.Null(Host.Find("ProjectileGrenade(Clone)"));
    }

    [Fact]
    public void CratesStopShotsAndBreakableOnesBreak()
    {
        using var g = new Game();
        // The shot aimed into the crate is gone after 0.6 seconds and the crate plays its sound.
        g.PlayLevel(1, 2).Run(Game.Aim(1, -9), "wait 0.6");
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
        Assert.True(Host.Find("Crate").audio.isPlaying);

        g.Restart();
        // With a third argument of 3 the shot is a ProjectileCannonBall, as Game.Find below
        // expects.
        g.PlayLevel(1, 1, 3).Run(Game.Aim(3, -8.5f), "wait 1.5");
        Assert.Null(Host.Find("CrateBreakable"));
        Assert.NotNull(Host.Find("CrateBreak(Clone)"));
        // The cannon ball is still moving right after breaking the crate, so this crate does not
        // stop it.
        Assert.True(Game.Find<ProjectileCannonBall>().rigidbody.velocity.x > 0);
    }

    [Fact]
    public void MirrorsBreakButNotForLasersAndSplitShotsSplit()
    {
        using var g = new Game();
        // In level 3-1 the laser comes back with negative x speed and the mirror is still there.
        g.PlayLevel(3, 1).Run(Game.Aim(4, -7), "wait 0.8");
        Assert.NotNull(Host.Find("Mirror"));
        Assert.True(Game.Find<ProjectileLaser>().rigidbody.velocity.x < 0);

        g.Restart();
        // The split shot breaks the mirror and is replaced by two plain Projectiles.
        g.PlayLevel(2, 1).Run(Game.Aim(3, 6), "wait 1");
        Assert.Null(Host.Find("Mirror"));
        Assert.NotNull(Host.Find("MirrorBreak(Clone)"));
        Assert.Null(Game.Find<ProjectileSplit>());
        Assert.Equal(2, Object.FindObjectsOfType<Projectile>().Length);
    }

    [Fact]
    public void MagnetPullsShotsAndPlatformsMove()
    {
        using var g = new Game();
        g.PlayLevel(2, 1).Run(Game.Aim(3, 0), "wait 0.8");
        // Aimed flat, the split shot ends up moving down, pulled off its line.
        Assert.True(Game.Find<ProjectileSplit>().rigidbody.velocity.y < 0);

        g.Restart();
        g.PlayLevel(3, 1);
        var platform = Host.Find("MovingPlatform").transform;
        float x = platform.position.x;
        g.Run("wait 1");
        // After one second the platform is 1.5 units right of its start, compared to one decimal
        // place; four seconds later it has started back.
        Assert.Equal(x + 1.5f, platform.position.x, 1);
        g.Run("wait 4");
        Assert.True(platform.position.x < x + 1.5f);
        Assert.Equal(new Vector3(32, 1, 1), ((BoxCollider)Host.Find("Wall").collider).size);
    }

    [Fact]
    public void SwitchMovesItsPlatformThereAndBack()
    {
        using var g = new Game();
        // Shooting straight up in level 4-1 hits the switch, which activates triggerOn and starts
        // the platform upward.
        g.PlayLevel(4, 1).Run(Game.Aim(0, 9), "wait 1");
        var platform = Host.Find("TriggerMovingPlatform").transform;
        Assert.True(Game.Active("triggerOn"));
        Assert.True(platform.position.y > -6.5f);
        // Pausing two seconds later holds the platform at its end point for an exact compare.
        g.Run("wait 2", "click PauseButton");
        Assert.Equal(new Vector3(7, 5, 0), platform.position);
        // A second hit after resuming sends the platform back down to (7, -7, 0) and swaps the
        // switch state.
        g.Run("click ResumeButton", "wait 8", Game.Aim(0, 9), "wait 8");
        Assert.True(Game.Active("triggerOff") && !Game.Active("triggerOn"));
        Assert.Equal(new Vector3(7, -7, 0), platform.position);
    }

    [Fact]
    public void BulletsLastTenHitsAndCannonBallsFiveAtLowerSpeed()
    {
        using var g = new Game();
        g.PlayLevel(1, 1);
        // A bullet gives nine counted bounces; the tenth hit removes it and is not counted.
        Assert.Equal(9, BouncesUntilGone(g, Game.Aim(-12, 5)));
        g.Restart();
        g.PlayLevel(1, 1, 3).Run(Game.Aim(-12, 5), "wait 0.2");
        // 0.2 seconds after firing, the cannon ball's speed is 12 to one decimal place.
        Assert.Equal(12, Game.Find<ProjectileCannonBall>().rigidbody.velocity.magnitude, 1);
        g.Restart();
        g.PlayLevel(1, 1, 3);
        Assert.Equal(4, BouncesUntilGone(g, Game.Aim(-12, 5)));
    }

    [Fact]
    public void GrenadeExplodesOnAZombieOrItsThirdBounce()
    {
        using var g = new Game();
        g.PlayLevel(1, 3);
        // The grenade bounces twice and explodes on its third bounce without scoring.
        Assert.Equal(2, BouncesUntilGone(g, Game.Aim(-12, 5)));
        Assert.NotNull(Host.Find("Explosion(Clone)"));
        Assert.Equal(0, ScoreManager.GetScore());
        g.Restart();
        // Aimed at (6, 5), it explodes on a zombie for 1500 points, leaves the barrel, and strips
        // the Zombie component and the Legs joint.
        g.PlayLevel(1, 3).Run(Game.Aim(6, 5), "wait 3");
        Assert.Equal(1500, ScoreManager.GetScore());
        Assert.NotNull(Host.Find("Barrel"));
        Assert.Null(Host.Find("Zombie").GetComponent<Zombie>());
        Assert.DoesNotContain(Host.Find("Zombie").GetComponentsInChildren<HingeJoint>(), j => j.name == "Legs");
        g.Restart();
        // Aimed at (12, 5), it kills the walking zombie instead, worth 1000.
        g.PlayLevel(1, 3).Run(Game.Aim(12, 5), "wait 3");
        Assert.Null(Host.Find("ZombieWalk").GetComponent<ZombieWalk>());
        Assert.Equal(1000, ScoreManager.GetScore());
    }

    [Fact]
    public void BuckshotBecomesThree()
    {
        using var g = new Game();
        // The second shot here is buckshot; 0.1 seconds later the ProjectileBuck and two plain
        // Projectile clones make three.
        g.PlayLevel(1, 3).Run(Game.Aim(-12, 5), "wait 3", Game.Aim(12, -6.5f), "wait 0.1");
        Assert.NotNull(Game.Find<ProjectileBuck>());
        Assert.Equal(2, Object.FindObjectsOfType<Projectile>().Count(p => p.name == "Projectile(Clone)"));
    }
}
