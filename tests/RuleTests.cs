/*
 * These tests check the core rules behind the levels: how rotators and wayparters choose a
 * direction, that the finish counts each robot once, that robot statuses and scores are kept, and
 * what the abyss trap and the goal crane show. Most tests load the example level or build a single
 * component, call its methods directly, and then check PlayerPrefs or the returned values.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: turns, splits, counting and keeping the best score.</summary>
public class RuleTests : EngineTest
{
    [Fact]
    public void DirectionRotatorWithoutAnticlockwiseCogTurnsBothWays()
    {
        // Console.Error is redirected so the test can assert that the rotator writes nothing there
        // without its anticlockwise child. The finally block restores the original writer for
        // later tests.
        TextWriter errorOutput = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            DirectionRotatorScript rotator = new GameObject("Rotator").AddComponent<DirectionRotatorScript>();
            GameObject clockwise = ExampleLevel.Child<Transform>(rotator.gameObject, "Clockwise").gameObject;
            Engine.PlayFrames(2);
            Assert.True(clockwise.activeSelf);
            // Turning clockwise maps R to D, D to L, L to U and U to R. ButtonAction then switches
            // newRotation to 'A', hides the clockwise child and reverses each mapping, and a
            // second press switches it back to 'C'.
            foreach (string turn in new[] { "RD", "DL", "LU", "UR" })
            {
                rotator.SetNewDirection(turn[0]);
                Assert.Equal(turn[1], rotator.GetNewDirection());
            }
            rotator.ButtonAction();
            Engine.PlayFrames(1);
            Assert.Equal('A', rotator.newRotation);
            Assert.False(clockwise.activeSelf);
            foreach (string turn in new[] { "RU", "UL", "LD", "DR" })
            {
                rotator.SetNewDirection(turn[0]);
                Assert.Equal(turn[1], rotator.GetNewDirection());
            }
            rotator.ButtonAction();
            Engine.PlayFrames(1);
            Assert.Equal('C', rotator.newRotation);
            Assert.True(clockwise.activeSelf);
            Assert.Equal("", log.ToString());
        }
        finally
        {
            Console.SetError(errorOutput);
        }
    }

    [Fact]
    public void WayparterSendsEachRobotByName()
    {
        WayparterScript wayparter = new GameObject("Wayparter").AddComponent<WayparterScript>();
        wayparter.ernestDirection = 'U';
        Assert.Equal("RDLUU", new string(System.Array.ConvertAll(ExampleLevel.Robots, wayparter.GetNewDirection)));
        // A name with "(Clone)" appended still maps to the same direction, 'R'.
        Assert.Equal('R', wayparter.GetNewDirection("Alice(Clone)"));
    }

    [Fact]
    public void FinishCountsEachRobotOnce()
    {
        LoadExampleLevel();
        FinishScript finish = Find<FinishScript>("Finish");
        // A robot counts once: a second death is ignored, a robot already counted dead cannot also
        // score, and a second score is ignored. Both totals end at 1, and "DeadRobots" is 1.
        finish.IncreaseDead("Bob(Clone)");
        finish.IncreaseDead("Bob(Clone)");
        finish.IncreaseScore("Bob(Clone)");
        finish.IncreaseScore("Alice(Clone)");
        finish.IncreaseScore("Alice(Clone)");
        Assert.Equal(1, finish.getDead());
        Assert.Equal(1, finish.getScore());
        Assert.Equal(1, PlayerPrefs.GetInt("DeadRobots"));
    }

    [Fact]
    public void LevelStatisticsKeepEachRobotsFirstStatusAndStartEachLevelAfresh()
    {
        LoadExampleLevel();
        LevelStatisticsScript statistics = Find<LevelStatisticsScript>("RobotStatus");
        // The statistics object survives the reload, so the test checks that setNumberOfRobots
        // resets it for the new level.
        UnityEngine.Object.DontDestroyOnLoad(statistics.gameObject);
        statistics.setNumberOfRobots(5);
        foreach (string robot in ExampleLevel.Robots) statistics.updateRobot(robot + "(Clone)", 2);
        PlayerPrefs.DeleteAll();
        LoadExampleLevel();
        statistics.setNumberOfRobots(2);
        statistics.updateRobot("Alice(Clone)", 2);
        // Repeating an update keeps the robot's first status, so "1_1" holds 1, the count of
        // robots with status 2. A robot not updated in this run reads 0, showing that nothing
        // survived PlayerPrefs.DeleteAll.
        statistics.updateRobot("Alice(Clone)", 2);
        statistics.updateRobot("Bob(Clone)", 1);
        Assert.Equal(1, PlayerPrefs.GetInt("1_1"));
        Assert.Equal(0, PlayerPrefs.GetInt("1_1DennisStatus"));
    }

    [Fact]
    public void LevelScoreKeepsTheBestUnlessNoRobotHasToSurvive()
    {
        LoadExampleLevel();
        LevelScoreScript score = Find<LevelScoreScript>("ScoreObject");
        score.setScore(2);
        score.setRobotStatus(2, 2, 0, 0, 0);
        // A lower score and status do not replace the best ones already saved, and the display
        // shows the saved best of 2.
        score.setScore(1);
        score.setRobotStatus(1, 2, 0, 0, 0);
        Assert.Equal(2, PlayerPrefs.GetInt("1_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("1_1AliceStatus"));
        Assert.Equal("2 saved Robots", Find<DisplayInZentrale>("LevelScoreInZentrale").savedRobotsText.text);
        // With robotsHaveToSurvive false, any score overwrites the saved one, even 0.
        score.robotsHaveToSurvive = false;
        score.setScore(0);
        Assert.Equal(0, PlayerPrefs.GetInt("1_1"));
    }

    [Fact]
    public void AbyssLeavesNoAshHeapAndAnUnknownNameGetsTheFirstModel()
    {
        ExampleLevel.Register();
        ExampleLevel.Start();
        // Retagging the trap as "TrapAbyss" makes a robot's death leave an explosion but no ash
        // heap.
        GameObject.Find("Trap").tag = "TrapAbyss";
        FinishScript finish = Find<FinishScript>("Finish");
        PlayUntil(() => finish.getDead() == 1);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Null(GameObject.Find("Aschehaufen(Clone)"));
        GameObject crane = new GameObject("Crane");
        GoalCrane goalCrane = crane.AddComponent<GoalCrane>();
        goalCrane.robots = ExampleLevel.Children(crane, "", 5);
        // A name matching no model activates the first robot model and hides the others.
        goalCrane.chooseRobot("Zed");
        Assert.True(goalCrane.robots[0].activeSelf);
        Assert.False(goalCrane.robots[4].activeSelf);
    }
}
