using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs 1 to 5, through the example's level, and the steering rules they rest on.</summary>
public class LevelTests : EngineTest
{
    /// <summary>
    /// The base EngineTest constructor runs before this body, so the level is registered on an
    /// engine that has just been reset.
    /// </summary>
    public LevelTests() { ExampleLevel.Register(); }

    /// <summary>
    /// Looked up again on every access, so it reads the capsule of the scene loaded now; a missing
    /// or inactive capsule ends in a call on null.
    /// </summary>
    private static MainCapsuleScript Capsule { get { return Find<MainCapsuleScript>("Spielerkapsel"); } }

    /// <summary>
    /// FindChild looks only at direct children, so the script must sit on a child named
    /// Robotmovement one level under the robot.
    /// </summary>
    private static RobotmovementScript Movement(GameObject robot)
    {
        return robot.transform.FindChild("Robotmovement").GetComponent<RobotmovementScript>();
    }

    [Fact]
    public void LevelStartWaitsForTheDataSheetThenCountsDown()
    {
        SceneManager.LoadScene(ExampleLevel.Name);
        // After two seconds the counter still reads 5 and timeScale is 0, so the countdown waits
        // until the data sheet is dismissed.
        Engine.PlaySeconds(2f);
        TextMesh counter = Find<WaitTillLevelStarts>("Spielerkapsel").counterUI;
        Assert.Equal("5", counter.text);
        Assert.Equal(0f, Time.timeScale);
        // Press sets Return down for the next frame, plays that single frame and releases it.
        Press(KeyCode.Return);
        Assert.Null(GameObject.Find("Datenblatt"));
        Engine.PlaySeconds(1f);
        Assert.Equal("4", counter.text);
        // Four seconds after 4 the text is GO, yet levelStarted stays false until the next second
        // clears the text.
        Engine.PlaySeconds(4f);
        Assert.Equal("GO", counter.text);
        Assert.False(Capsule.levelStarted);
        Engine.PlaySeconds(1f);
        Assert.Equal("", counter.text);
        Assert.True(Capsule.levelStarted);
    }

    [Fact]
    public void SpawningPlacesEveryRobotAlongTheStartDirection()
    {
        ExampleLevel.Start();
        PlayUntil(() => Capsule.levelStarted);
        GameObject alice = GameObject.Find("Alice(Clone)"), bob = GameObject.Find("Bob(Clone)");
        // Alice stands at x 1, height 0.7, and Bob two units further along x at 3, heading R.
        Assert.Equal(1f, alice.transform.position.x, 3);
        Assert.Equal(0.7f, alice.transform.position.y, 3);
        Assert.Equal(3f, bob.transform.position.x, 3);
        Assert.Equal('R', Movement(bob).direction);
        // Bob and its movement child are both on layer 8 here; the next test sees Bob back on
        // layer 0 after walking off.
        Assert.Equal(8, bob.layer);
        Assert.Equal(8, Movement(bob).gameObject.layer);
        RobocounterScript counter = Find<RobocounterScript>("Spawner");
        // With two robots out the counter reads 2, and signs[2] is shown.
        Assert.Equal(2, counter.count);
        Assert.True(counter.signs[2].activeSelf);
    }

    [Fact]
    public void RobotsWalkAndTurnAtTheLevelsParts()
    {
        ExampleLevel.Start();
        PlayUntil(() => Capsule.levelStarted);
        GameObject alice = GameObject.Find("Alice(Clone)"), bob = GameObject.Find("Bob(Clone)");
        // 1.4 seconds after the start Bob has turned to D with a y angle of 90, stands at x -3 and
        // has passed z 0.5.
        Engine.PlaySeconds(1.4f);
        Assert.Equal('D', Movement(bob).direction);
        Assert.Equal(90f, bob.transform.eulerAngles.y, 3);
        Assert.Equal(-3f, bob.transform.position.x, 3);
        Assert.True(bob.transform.position.z > 0.5f);
        Assert.Equal(0, bob.layer);
        Assert.Equal(0, Find<RobocounterScript>("Spawner").count);
        Assert.True(Find<ParticleSystem>("Spawner").isPlaying);
        Assert.Equal('A', Find<DirectionRotatorScript>("DirectionRotator").newRotation);
        Assert.Equal("Click", Find<AudioSource>("Button").clip.name);
        Engine.PlaySeconds(0.2f);
        Assert.Equal('U', Movement(alice).direction);
    }

    [Fact]
    public void RobotFollowsManipulatorsTeleportersAndImmobilizers()
    {
        // This test places its own parts and instantiates a single robot, Clark, at (1, 0.7, 0),
        // without calling ExampleLevel.Start.
        ExampleLevel.Part("Down", "DirectionManipulator", -2, 0, 0.1f).AddComponent<DirectionManipulatorScript>().newDirection = 'D';
        ExampleLevel.Part("Left", "SwitchDirectionManipulator", -2, 2, 0.1f).AddComponent<SwitchDirectionManipulatorScript>().newDirection = 'L';
        ExampleLevel.Part("Teleporter", "Teleporter", 0, 2, 0.1f).AddComponent<TeleporterScript>().targetTransform = ExampleLevel.Part("Target", "Untagged", 10, 2, 0).transform;
        ExampleLevel.Part("Immobilizer", "Immobilizer", 12, 2, 1f);
        GameObject robot = (GameObject)Object.Instantiate(ExampleLevel.Robot("Clark", null, null, null), new Vector3(1, 0.7f, 0), Quaternion.identity);
        Engine.PlaySeconds(0.8f);
        Assert.Equal('D', Movement(robot).direction);
        Engine.PlaySeconds(2.2f);
        Assert.Equal('L', Movement(robot).direction);
        float heldAt = robot.transform.position.x;
        Assert.InRange(heldAt, 11.4f, 11.5f);
        Engine.PlaySeconds(1f);
        // The exact float comparison demands no movement at all over that second.
        Assert.Equal(heldAt, robot.transform.position.x);
        Assert.True(robot.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void TrapsExplodeRobotsAndTheFinishCallsACrane()
    {
        ExampleLevel.Start();
        FinishScript finish = Find<FinishScript>("Finish");
        PlayUntil(() => finish.getDead() == 1);
        AudioSource boom = Find<AudioSource>("Explosion(Clone)");
        Assert.True(boom.isPlaying);
        Assert.Contains(boom.clip.name, new[] { "Boom", "RareBoom" });
        // The ash heap appears at x -3, where the previous test found Bob after 1.4 seconds, and
        // Bob's clone is gone.
        Assert.Equal(-3f, GameObject.Find("Aschehaufen(Clone)").transform.position.x, 3);
        Assert.Null(GameObject.Find("Bob(Clone)"));
        Engine.PlayFrames(1);
        Assert.True(Find<DeathCounter>("DeathCounter").signs[1].GetComponent<Renderer>().enabled);
        Assert.False(Find<DeathCounter>("DeathCounter").signs[0].GetComponent<Renderer>().enabled);
        // When Alice scores, the crane copy shows only her figure and plays a sound; 1.1 seconds
        // later the crane and the explosion are both gone.
        PlayUntil(() => finish.getScore() == 1);
        GameObject crane = GameObject.Find("Crane(Clone)");
        Assert.True(crane.transform.FindChild("Alice").gameObject.activeSelf);
        Assert.False(crane.transform.FindChild("Bob").gameObject.activeSelf);
        Assert.True(crane.GetComponent<AudioSource>().isPlaying);
        Engine.PlaySeconds(1.1f);
        Assert.Null(GameObject.Find("Crane(Clone)"));
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Assert.Equal(1, finish.getDead());
        Assert.Equal(1, PlayerPrefs.GetInt("DeadRobots"));
    }

    [Fact]
    public void LevelResultIsShownAndStored()
    {
        ExampleLevel.Start();
        LevelStatisticsScript statistics = Find<LevelStatisticsScript>("RobotStatus");
        FinishScript finish = Find<FinishScript>("Finish");
        PlayUntil(() => finish.getDead() == 1);
        Assert.True(statistics.failureLamp.activeSelf);
        Assert.False(statistics.neutralLamp.activeSelf);
        Assert.False(Find<BoxCollider>("LeaveCollisionObject").enabled);
        // After the end the colours follow each robot's result: Alice, who finished, is green and
        // stores status 2; Bob, who died, is red with status 1; the unused third slot stays white
        // with 0, matching the ScoreData row 2, 1, 0, 0, 0.
        ExampleLevel.PlayToEnd();
        Assert.Equal(Color.green, statistics.spriteRobots[0].material.color);
        Assert.Equal(Color.red, statistics.spriteRobots[1].material.color);
        Assert.Equal(Color.white, statistics.spriteRobots[2].material.color);
        Assert.Equal(Color.green, statistics.resultRobots[0].color);
        Assert.Equal(Color.red, statistics.resultRobots[1].color);
        // The success lamp is lit at the end even with one robot lost.
        Assert.True(statistics.successLamp.activeSelf);
        Assert.True(Find<Animator>("Zentrale_Bildschirm").GetBool("BildschirmHoch"));
        Assert.True(LevelStatisticsScript.GAME_OVER);
        Assert.True(Find<BoxCollider>("LeaveCollisionObject").enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("1_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("1_1AliceStatus"));
        Assert.Equal(1, PlayerPrefs.GetInt("1_1BobStatus"));
        ScoreData save = new ScoreData();
        Assert.True(save.finishedLevel[1]);
        Assert.Equal(new[] { 2, 1, 0, 0, 0 }, new[] { save.scoreLevelRobot[1, 0], save.scoreLevelRobot[1, 1], save.scoreLevelRobot[1, 2], save.scoreLevelRobot[1, 3], save.scoreLevelRobot[1, 4] });
    }
}
