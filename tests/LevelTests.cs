/*
 * The tests run the level scene with sound on and check the robots' chase, firing, blood overlay
 * and damage rules as seen from outside. Each test moves the player or the wall to open or block
 * the line from a robot to the player. It then runs frames with "wait" and reads positions, yaw,
 * playing clips, printed sounds, the overlay's drawn alpha and the player's health. The turret,
 * the patrolling robot and the wall start where Scenes.Level puts them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : EngineTest
{
    /// <summary>
    /// The pref is stored before the scene is built, so the level's scripts find it from their
    /// first frame.
    /// </summary>
    public LevelTests() => Do("pref SoundOn True", "scene level");

    /// <summary>
    /// Single throws unless exactly one texture was drawn in the last frame.
    /// </summary>
    static float Alpha => GUI.drawn.Single().alpha;
    static Vector3 RobotAt => Named("Robot").transform.position;
    static bool Playing(string robot, string clip) => Named(robot).GetComponent<Animation>().IsPlaying(clip);

    [Fact]
    public void MovingRobotChasesFiresHidesAndGoesBackToPatrol()
    {
        // The turret is switched off, so every sound and every point of damage here comes from the
        // moving robot.
        Named("Turret").GetComponent<RobotAI>().enabled = false;
        Do("move Player 15 0 0", "wait 3");
        // The robot starts 25 units from the player at x = 15 and must close to between 19.5 and
        // 20. Facing the player means facing -x, and LookRotation gives atan2(-1, 0) = -90, stored
        // as 270.
        Assert.InRange(Vector3.Distance(RobotAt, Named("Player").transform.position), 19.5f, 20f);
        Assert.InRange(Named("Robot").transform.eulerAngles.y, 265, 275);
        Assert.True(Playing("Robot", "attack") && Named("Blood").activeInHierarchy && Named("MuzzleFlash").activeInHierarchy);
        Assert.True(Printed("Robot plays gunFire") > 0 && health.ai < 100);

        float seen = health.ai;
        // A wall at x = 25 with radius 2 sits between the robot and the player, so no further
        // damage is expected.
        Do("move Wall 25 0 0", "wait 1");
        Assert.Equal(seen, health.ai);
        Assert.True(Playing("Robot", "fireReady") && !Named("Blood").activeInHierarchy);

        var stopped = RobotAt;
        // With the player moved far away, the robot must hold still for 4.8 seconds and then move
        // within the next half second.
        Do("move Player -40 0 0", "wait 4.8");
        Assert.Equal(stopped, RobotAt);
        Do("wait 0.5");
        Assert.NotEqual(stopped, RobotAt);
    }

    [Fact]
    public void StaticRobotFiresOnceTheWallIsMovedWithOneShotSoundASecond()
    {
        // A turret placed without an agent or a blood overlay.
        var turret = Named("Turret").GetComponent<RobotAI>();
        turret.navAgent = null;
        turret.heroOnscreenBlood = null;
        Do("wait 1");
        // The wall at x = -12 blocks the turret at x = -25 from the player at the origin, so no
        // shot lands.
        Assert.Equal((0, 100f), (Printed("Turret plays gunFire"), health.ai));
        Do("move Wall 0 0 20", "wait 2.2");
        // Two shots in 2.2 seconds take health from 100 to 34, which is 33 per shot.
        Assert.Equal((2, 34f), (Printed("Turret plays gunFire"), health.ai));
        // The turret at x = -25 looks toward +x, and atan2(1, 0) gives 90 degrees.
        Assert.InRange(Named("Turret").transform.eulerAngles.y, 89, 91);
    }

    [Fact]
    public void SwitchTurnsOnTheAttackWhenThePlayerIsSeenWithinRange()
    {
        // A robot placed without a blood overlay.
        Named("Robot").GetComponent<RobotAI>().heroOnscreenBlood = null;
        Do("wait 2");
        // The robot only patrols along z at x = 40 while the player is out of range.
        Assert.Equal(40, RobotAt.x);
        Do("move Player 15 0 0", "wait 2");
        Assert.True(RobotAt.x < 40);
        Assert.True(Named("MuzzleFlash").activeInHierarchy && health.ai < 100);
        // The mission fails with the player's health, and the robot's attacks stop.
        health.ai = 0;
        GUIController.isMissionFailed = true;
        Do("wait 1");
        Assert.False(Named("MuzzleFlash").activeInHierarchy);
    }

    [Fact]
    public void OverlayFadesInUpToEightTenths()
    {
        Do("move Wall 0 0 20", "wait 1");
        Assert.InRange(Alpha, 0.28f, 0.31f);
        Do("wait 3");
        Assert.Equal(("blood", 0.8f), (GUI.drawn.Single().texture.name, Alpha));
    }

    [Fact]
    public void ArmourAndNightVisionAreReadAtStart()
    {
        // The scene is reloaded after both prefs are set, because they take effect only when the
        // scene starts. Moving the player to x = -10 puts them out of the robot's reach.
        Do("pref isArmourUpgraded True", "pref isNightVision True", "scene level", "move Player 15 0 0", "wait 2", "move Player -10 0 0");
        var left = RobotAt;
        Do("wait 1");
        Assert.Equal(left, RobotAt);
        float before = health.ai;
        Do("move Wall 0 0 20", "wait 1");
        // One turret hit in this second costs 15, against 33 without armour.
        Assert.Equal(before - 15, health.ai);
    }

    [Fact]
    public void NoDamageWhilePausedFailedOrSlowed()
    {
        Do("move Wall 0 0 20");
        // Each hold is applied alone for half a second and is reset afterwards. A time scale of
        // 0.5 halves each frame's deltaTime.
        foreach (var hold in new System.Action[] { () => GUIController.isPause = true, () => GUIController.isMissionFailed = true, () => Time.timeScale = 0.5f })
        {
            hold();
            Do("wait 0.5");
            Assert.Equal(100, health.ai);
            GUIController.isPause = GUIController.isMissionFailed = false;
            Time.timeScale = 1;
        }
        Do("wait 0.5");
        Assert.True(health.ai < 100);
    }

    [Fact]
    public void TurretNeedsThePlayersOwnColliderAndTheSwitchItsRootName()
    {
        var player = Named("Player");
        // The player's own collider is shrunk so that the turret's ray, and the switch's, hit the
        // child Body instead.
        player.GetComponent<Collider>().radius = 0.01f;
        var body = new GameObject("Body");
        body.AddComponent<Collider>().radius = 1;
        body.transform.parent = player.transform;
        var root = new GameObject("Hero") { tag = "Player" };
        player.transform.parent = root.transform;
        // Body is moved by hand, because positions here are not relative to the parent.
        Do("move Wall 0 0 20", "move Player 15 0 0", "move Body 15 0 0", "wait 1");
        Assert.Equal(40, RobotAt.x);
        root.name = "soldier3rdPerson";
        Do("wait 3");
        Assert.True(RobotAt.x < 40 && Printed("Robot plays gunFire") > 0);
        // The turret never fires at Body, even after the root is renamed.
        Assert.Equal(0, Printed("Turret plays gunFire"));
    }

    /// <summary>
    /// The turret is disabled and the overlay is activated directly, so only these settings drive
    /// it.
    /// </summary>
    OnscreenBlood Repeating(float repeatAfterTime)
    {
        Named("Turret").GetComponent<RobotAI>().enabled = false;
        var blood = Named("Blood").GetComponent<OnscreenBlood>();
        blood.isShowMeAgainNagain = blood.isFadeIn = true;
        blood.repeatAfterTime = repeatAfterTime;
        blood.fadeAfterTime = 1;
        blood.gameObject.SetActive(true);
        return blood;
    }

    [Fact]
    public void RepeatedOverlayStartsAtEightTenthsEveryRepeat()
    {
        Repeating(2);
        // A wait of 0.03 runs exactly one frame: t = 0 runs, and t = 0.033 stops.
        Do("wait 0.03");
        Assert.Equal(0.8f, Alpha);
        Do("wait 2.5");
        Assert.InRange(Alpha, 0.6f, 0.7f);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OverlayHidesOrDestroysItselfAfterwards(bool destroy)
    {
        var blood = Repeating(10);
        blood.isDestroyMe = destroy;
        blood.isSetActiveFalse = !destroy;
        Do("wait 2.9");
        Assert.True(Named("Blood").activeInHierarchy);
        Do("wait 0.2");
        // Find returns null for both a hidden and a destroyed object, so the object count tells
        // the two cases apart.
        Assert.Null(GameObject.Find("Blood"));
        Assert.Equal(destroy ? 0 : 1, Engine.Objects.Count(o => o.name == "Blood"));
    }
}
