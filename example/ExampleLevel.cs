/*
 * Makes the level's objects in code and drives one run of it through the Engine class. Register
 * hands the engine the build's scene list and Build as the code that fills the scene. Start loads
 * the scene, which runs Build, and then taps Return; PlayToEnd plays frames until the finish has
 * counted both robots. Build links the scripts to one another and to child objects made by the
 * helpers Part, Child, Children, Robot, Sounds and Clip. The explosion, ashes, crane and robots
 * are prefabs, so they sit outside the scene and get no frame messages of their own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for one level: lists the build's scenes and makes the level's objects
/// in code, as its scene would hold them. Two robots walk from the spawner: the wayparter sends
/// Bob into a trap; Alice steps on the button, which turns the rotator so that it sends her into
/// the finish instead of a second trap.
/// </summary>
public static class ExampleLevel
{
    /// <summary>
    /// Listed in Scenes at position 2, which becomes the scene's build index and the argument of
    /// OnLevelWasLoaded when it loads.
    /// </summary>
    public const string Name = "1_AllTogetherNow";
    public static readonly string[] Scenes = { "Main Menu", "1-0_Lobby1", Name, "0_Lobby", "UrkundenScene", "Menu" };
    /// <summary>
    /// Children with an empty prefix names its children from this array, so at most five can be
    /// made that way; the statistics loop in Build uses all five names.
    /// </summary>
    public static readonly string[] Robots = { "Alice", "Bob", "Clark", "Dennis", "Ernest" };

    /// <summary>
    /// Must run before Start: the load looks the scene up in this list, refuses names that are not
    /// in it, and then runs the builder given here.
    /// </summary>
    public static void Register()
    {
        Engine.SetBuildScenes(Scenes);
        Engine.DefineScene(Name, Build);
    }

    /// <summary>Loads the level and presses the data sheet's key once its Start has stopped time.</summary>
    public static void Start()
    {
        SceneManager.LoadScene(Name);
        // Two frames pass so that the load is done and the new scripts have had Start before the
        // key goes down.
        Engine.PlayFrames(2);
        Input.Press(KeyCode.Return);
        // Return stays down for exactly one frame before it is released.
        Engine.PlayFrames(1);
        Input.Release(KeyCode.Return);
    }

    /// <summary>Plays until every robot is saved or broken, then two seconds more for the lamps.</summary>
    public static FinishScript PlayToEnd()
    {
        // Finish is made by Build, so this lookup only succeeds after Start has loaded the scene.
        FinishScript finish = GameObject.Find("Finish").GetComponent<FinishScript>();
        // Stops as soon as saved plus broken reaches 2, the level's two robots, or after 3000
        // frames, which at 0.02 s each is 60 s at time scale 1; for example, Alice saved and Bob
        // broken give 1 + 1 = 2 and end the loop.
        for (int frame = 0; frame < 3000 && finish.getScore() + finish.getDead() < 2; frame++) Engine.PlayFrames(1);
        // 2 s becomes round(2 / 0.02) = 100 more frames.
        Engine.PlaySeconds(2f);
        return finish;
    }

    /// <summary>
    /// Runs on each load of Name, called by the engine as the scene's builder; every reference a
    /// script needs is set here by hand, so a new field must be filled here too.
    /// </summary>
    public static void Build()
    {
        GameObject capsule = new GameObject("Spielerkapsel");
        // Child makes a child named Counter with a TextMesh and hands it to the countdown, whose
        // counterFinished MainCapsuleScript copies in each Update.
        capsule.AddComponent<WaitTillLevelStarts>().counterUI = Child<TextMesh>(capsule, "Counter");
        capsule.AddComponent<MainCapsuleScript>();
        // The data sheet waits on Return, the key that Start presses.
        new GameObject("Datenblatt").AddComponent<DatenblattScript>().key = KeyCode.Return;

        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>().clip = Clip("LevelMusic", 60);
        music.AddComponent<ConsecutiveLevelMusicScript>();
        new GameObject("Zentrale_Bildschirm").AddComponent<Animator>();
        // Disabled, so the contact check, which skips disabled colliders, gives it no triggers
        // while it stays so.
        new GameObject("LeaveCollisionObject").AddComponent<BoxCollider>().enabled = false;
        LevelScoreScript score = new GameObject("ScoreObject").AddComponent<LevelScoreScript>();
        score.buildingIndex = 1;
        score.levelIndex = 1;
        // maxRobots 2 matches the two robots the spawner gets and the bound of 2 in PlayToEnd.
        score.maxRobots = 2;

        GameObject status = new GameObject("RobotStatus");
        LevelStatisticsScript statistics = status.AddComponent<LevelStatisticsScript>();
        // Both arrays get a slot for each of the five names in Robots; Program reads the
        // silhouettes of the first two, Alice and Bob.
        statistics.spriteRobots = new MeshRenderer[5];
        statistics.resultRobots = new RawImage[5];
        for (int i = 0; i < 5; i++)
        {
            statistics.spriteRobots[i] = Child<MeshRenderer>(status, "Silhouette_" + Robots[i]);
            statistics.resultRobots[i] = Child<RawImage>(status, "Result_" + Robots[i]);
        }
        statistics.stars = new GameObject[0];
        statistics.neutralLamp = Child<Transform>(status, "NeutralLamp").gameObject;
        statistics.successLamp = Child<Transform>(status, "SuccessLamp").gameObject;
        statistics.failureLamp = Child<Transform>(status, "FailureLamp").gameObject;
        statistics.numberOfRobots = 2;
        statistics.scoreRobots = new int[5];

        BuildOffice();

        // Layout on the floor plane (x, z): spawner at (0, 0), wayparter at (-3, 0), button at
        // (-5, 0), rotator at (-7, 0), traps at (-3, 3) and (-7, 3), and the finish at (-7, -3).
        Part("Finish", "Finish", -7, -3, 1f).AddComponent<FinishScript>();
        Part("Trap", "Trap", -3, 3, 1f);
        Part("Trap", "Trap", -7, 3, 1f);
        // Wayparter and rotator use size 0.1 rather than 1; with the robot's 0.1 box, the two
        // bounds only overlap when the centres are within 0.05 + 0.05 = 0.1 on each axis, so these
        // parts trigger only near their centre.
        WayparterScript wayparter = Part("Wayparter", "Wayparter", -3, 0, 0.1f).AddComponent<WayparterScript>();
        wayparter.aliceDirection = 'R';
        wayparter.bobDirection = 'D';
        GameObject rotator = Part("DirectionRotator", "DirectionRotator", -7, 0, 0.1f);
        rotator.AddComponent<DirectionRotatorScript>().newRotation = 'C';
        // These two children get only their Transform, which Child finds rather than adds.
        Child<Transform>(rotator, "Clockwise");
        Child<Transform>(rotator, "Anticlockwise");
        GameObject button = Part("Button", "Button", -5, 0, 1f);
        // The button's artefact is the rotator's script, so ManipulateTarget calls ButtonAction on
        // it.
        button.AddComponent<ButtonScript>().artefact = rotator.GetComponent<DirectionRotatorScript>();
        Sounds(button, Clip("Click", 1));

        GameObject deathCounter = new GameObject("DeathCounter");
        deathCounter.AddComponent<DeathCounter>().signs = Children(deathCounter, "DeadSign_", 3);

        // Prefabs are kept out of the engine's object list, so Find misses them and they get no
        // Awake, Start or Update of their own.
        GameObject explosion = Engine.Prefab("Explosion");
        // Boom comes first and RareBoom last, the order playRandomSoundWithRareLast needs to keep
        // the last clip rare.
        Sounds(explosion, Clip("Boom", 1), Clip("RareBoom", 1));
        GameObject ashes = Engine.Prefab("Aschehaufen");
        GameObject crane = Engine.Prefab("Crane");
        // An empty prefix names the crane's five children Alice through Ernest.
        crane.AddComponent<GoalCrane>().robots = Children(crane, "", 5);
        Sounds(crane, Clip("Crane", 1));

        GameObject spawner = Part("Spawner", "Visualizer", 0, 0, 1f);
        // The spawner is moved to the origin, height 0 unlike the other parts, and its collider
        // centre is raised by 0.7, so the trigger box still lies at the floor height 0.7 where the
        // robots walk.
        spawner.transform.position = new Vector3();
        spawner.GetComponent<BoxCollider>().center = new Vector3(0, 0.7f, 0);
        spawner.AddComponent<ParticleSystem>();
        spawner.AddComponent<RobocounterScript>().signs = Children(spawner, "RobotSign_", 3);
        SpawningScript spawning = spawner.AddComponent<SpawningScript>();
        // Roboter holds Alice, then Bob, each built by Robot, and both share the same explosion,
        // ashes and crane.
        spawning.Roboter = new[] { Robot("Alice", explosion, ashes, crane), Robot("Bob", explosion, ashes, crane) };
        spawning.startDirection = 'R';
        spawning.spawnDelays = new[] { 1f, 2f };
    }

    /// <summary>The central display, its dead robots counter and the office monitor it reports to.</summary>
    public static void BuildOffice()
    {
        // A top-level object, so Program can read its text by Find after the run.
        new GameObject("DeadRobotsCounter").AddComponent<TextMesh>();
        GameObject monitorObject = new GameObject("Bildschirm");
        BildschirmMitteScript monitor = monitorObject.AddComponent<BildschirmMitteScript>();
        monitor.silluettes = Child<Transform>(monitorObject, "Silluettes").gameObject;
        monitor.iconSiluettes = Child<Transform>(monitorObject, "IconSiluettes").gameObject;
        monitor.skully = Child<Transform>(monitorObject, "Skully").gameObject;
        monitor.screenCation = Child<TextMesh>(monitorObject, "ScreenCaption");
        monitor.robotStatus = Child<TextMesh>(monitorObject, "RobotStatusText");
        monitor.overallProgress = Child<TextMesh>(monitorObject, "OverallProgress");
        monitor.loopMaterialTextureJob = Icon(monitorObject, "JobIcon");
        monitor.loopMaterialTextureArea = Icon(monitorObject, "AreaIcon");

        GameObject displayObject = new GameObject("LevelScoreInZentrale");
        DisplayInZentrale display = displayObject.AddComponent<DisplayInZentrale>();
        display.savedRobotsText = Child<TextMesh>(displayObject, "SavedRobotsText");
        display.nextLevelText = Child<TextMesh>(displayObject, "NextLevelText");
        display.statusText = Child<TextMesh>(displayObject, "StatusText");
        // levelUnlocks has 11 rising entries; jobs and jobsDE each list the same 8 titles, in
        // English and in German, paired by index.
        display.levelUnlocks = new[] { 0, 4, 6, 9, 12, 15, 18, 22, 26, 30, 36 };
        display.jobs = new[] { "Trainee", "Operator", "Senior Operator", "Supervisor", "Manager", "Director", "Vice President", "Chief Executive" };
        display.jobsDE = new[] { "Praktikant", "Bediener", "Oberbediener", "Aufseher", "Leiter", "Direktor", "Vizepräsident", "Geschäftsführer" };
        // Ten children, Unlocked_0 to Unlocked_9, each with a MeshRenderer.
        display.unlockedThings = Children(displayObject, "Unlocked_", 10);
        // Program reaches the office monitor's texts through this reference.
        display.bildschirmMitteScript = monitor;
    }

    /// <summary>
    /// Each icon gets its own material and two textures named after it, so loopMaterialTexture
    /// alternates between them: index goes 0, 1, 0 by (index + 1) % 2.
    /// </summary>
    private static loopMaterialTexture Icon(GameObject parent, string name)
    {
        loopMaterialTexture icon = Child<loopMaterialTexture>(parent, name);
        icon.material = new Material();
        icon.textures = new Texture[] { new Texture2D { name = name + "_0" }, new Texture2D { name = name + "_1" } };
        return icon;
    }

    /// <summary>A robot prefab: a root with a Rigidbody and the "Robotmovement" child that walks it.</summary>
    public static GameObject Robot(string name, GameObject explosion, GameObject ashes, GameObject crane)
    {
        // The Rigidbody sits on the root, while the 0.1 box and the movement and collision scripts
        // sit on the Robotmovement child; trigger messages go to the scripts on the collider's own
        // object, so they reach this child.
        GameObject robot = Engine.Prefab(name);
        Rigidbody body = robot.AddComponent<Rigidbody>();
        BoxCollider collider = Child<BoxCollider>(robot, "Robotmovement");
        collider.size = new Vector3(0.1f, 0.1f, 0.1f);
        RobotmovementScript movement = collider.gameObject.AddComponent<RobotmovementScript>();
        movement.rigidB = body;
        movement.robotName = name;
        RoboCollisionEventScript events = collider.gameObject.AddComponent<RoboCollisionEventScript>();
        events.robotName = name;
        events.explosion = explosion;
        events.aschehaufen = ashes;
        events.crane = crane;
        return robot;
    }

    /// <summary>A part of the floor at height 0.7, where the robots walk, with a trigger.</summary>
    public static GameObject Part(string name, string tag, float x, float z, float size)
    {
        // The trigger is a cube with edge size centred on the part, so a size 1 part spans 0.5 on
        // either side of (x, z).
        GameObject part = new GameObject(name) { tag = tag };
        part.transform.position = new Vector3(x, 0.7f, z);
        BoxCollider collider = part.AddComponent<BoxCollider>();
        collider.isTrigger = true;
        collider.size = new Vector3(size, size, size);
        return part;
    }

    /// <summary>
    /// Makes a child at the parent's position; GetComponent comes first because some types, such as
    /// Transform, already exist on every new object, and only a missing component is added.
    /// </summary>
    public static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3();
        return child.GetComponent<T>() ?? child.AddComponent<T>();
    }

    /// <summary>Children named prefix plus index, each with a MeshRenderer; without a prefix, the
    /// robot models named after the robots.</summary>
    public static GameObject[] Children(GameObject parent, string prefix, int count)
    {
        // With an empty prefix, count must not exceed the five Robots names; otherwise the names
        // run prefix0, prefix1 and so on, for example DeadSign_0 to DeadSign_2.
        GameObject[] children = new GameObject[count];
        for (int i = 0; i < count; i++)
            children[i] = Child<MeshRenderer>(parent, prefix == "" ? Robots[i] : prefix + i).gameObject;
        return children;
    }

    /// <summary>
    /// The AudioSource is added first; SoundScript looks it up with GetComponent each time it
    /// plays.
    /// </summary>
    public static void Sounds(GameObject gameObject, params AudioClip[] clips)
    {
        gameObject.AddComponent<AudioSource>();
        gameObject.AddComponent<SoundScript>().clips = clips;
    }

    public static AudioClip Clip(string name, int seconds)
    {
        // Mono at 44100 samples per second, so 60 s is 60 * 44100 = 2,646,000 samples.
        return AudioClip.Create(name, seconds * 44100, 1, 44100, false);
    }
}
