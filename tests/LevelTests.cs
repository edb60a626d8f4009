using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 5, through the example's level.</summary>
public class LevelTests : EngineTest
{
    public LevelTests() { ExampleLevel.Register(); }

    [Fact]
    public void LevelStartCountsDownAfterTheDataSheet()
    {
        ExampleLevel.Start();
        TextMesh counter = Find<WaitTillLevelStarts>("Spielerkapsel").counterUI;
        MainCapsuleScript capsule = Find<MainCapsuleScript>("Spielerkapsel");
        Assert.Equal("5", counter.text);
        Assert.Null(GameObject.Find("Datenblatt"));
        Engine.PlaySeconds(1.01f);
        Assert.Equal("4", counter.text);
        Engine.PlaySeconds(4f);
        Assert.Equal("GO", counter.text);
        Assert.False(capsule.levelStarted);
        Engine.PlaySeconds(1.02f);
        Assert.Equal("", counter.text);
        Assert.True(capsule.levelStarted);
    }
}
