// The engine's part: the menu and level scenes, built in code as the engine would load them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Clip(i) indexes this array, so its order must match the run, attack, fireReady, death, idle,
    /// aimStanding assignments in Robot. Show uses it to list which clip is playing.
    /// </summary>
    public static readonly string[] Clips = { "run", "attack", "fireReady", "death", "idle", "aimStanding" };

    public static void Menu()
    {
        // Clear drops the previous scene's objects, components, timers and GUI draws. The
        // GameObject constructor registers each new object in the scene.
        Engine.Clear();
        var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.buttonClick = new AudioClip { name = "buttonClick" };
        // Every public GameObject field of MainMenu gets its own object named after the field.
        // This is how the tests find them by name. Fields of other types are left unset.
        foreach (var field in typeof(MainMenu).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            field.SetValue(menu, new GameObject(field.Name));
        menu.gamepadstatusText.AddComponent<Text>();
        menu.textprefgamepad.AddComponent<Text>();
        menu.canvasSettings.SetActive(false);
        menu.recommendedgamepadDlg.SetActive(false);
    }

    public static void Level()
    {
        Engine.Clear();
        var player = new GameObject("Player") { tag = "Player" };
        // The player stands at the origin with radius 1. The wall at x = -12 with radius 2 lies on
        // the line from the turret at x = -25, so the turret's rays hit the wall first.
        player.AddComponent<Collider>().radius = 1;
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(-12, 0, 0);
        wall.AddComponent<Collider>().radius = 2;
        var blood = new GameObject("Blood");
        blood.AddComponent<OnscreenBlood>().fadeOutTexture = new Texture2D { name = "blood" };
        // The blood overlay starts inactive, and so has no Awake or Start until something
        // activates it.
        blood.SetActive(false);

        var turret = Robot("Turret", new Vector3(-25, 0, 0), player, blood);
        turret.isStaticEnemy = true;

        // Both patrol points share x = 40 with the robot, so patrolling moves it only along z. Any
        // change in x means it has left the patrol.
        var ai = Robot("Robot", new Vector3(40, 0, 0), player, blood, Point("Point1", 30), Point("Point2", -30));
        ai.isMovingEnemy = true;
        // While disabled, its Start and Update are skipped by the frame loop.
        ai.enabled = false;
        ai.muzzleFlash = new GameObject("MuzzleFlash");
        ai.muzzleFlash.SetActive(false);
        var aiSwitch = ai.gameObject.AddComponent<PatrolAndAIswitch>();
        aiSwitch.player = player;
        aiSwitch.myFlash = ai.muzzleFlash;
    }

    static Transform Point(string name, float z)
    {
        var point = new GameObject(name).transform;
        point.position = new Vector3(40, 0, z);
        return point;
    }

    /// <summary>
    /// Components are added in this order, and each frame calls them in the order they were added.
    /// Each robot's collider keeps the default radius of 0.5.
    /// </summary>
    static RobotAI Robot(string name, Vector3 position, GameObject player, GameObject blood, params Transform[] patrolPoints)
    {
        var robot = new GameObject(name);
        robot.transform.position = position;
        robot.AddComponent<NavMeshAgent>();
        robot.AddComponent<Animation>();
        robot.AddComponent<AudioSource>();
        robot.AddComponent<Collider>();
        // Only robots given patrol points get a patrol component. It is added before RobotAI, so
        // its Update runs first in each frame.
        if (patrolPoints.Length > 0) robot.AddComponent<EnemyPatrolAI>().patrolPoints = patrolPoints;
        var ai = robot.AddComponent<RobotAI>();
        ai.target = player;
        ai.heroOnscreenBlood = blood;
        ai.gunFire = new AudioClip { name = "gunFire" };
        ai.runAnim = Clip(0);
        ai.attackAnim = Clip(1);
        ai.fireReadyAnim = Clip(2);
        ai.DeathAnim = Clip(3);
        ai.idleAnim = Clip(4);
        ai.aimStandingAnim = Clip(5);
        return ai;
    }

    static AnimationClip Clip(int i) => new AnimationClip { name = Clips[i] };
}
