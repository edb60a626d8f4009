/*
 * These tests check what the office display, the office monitor, the gates, the score board, the
 * certificate and the lobby announcements show, given the save data. The constructor registers the
 * example level and defines a lobby scene that builds the office and an announcer wired to the
 * office's display. Each test seeds PlayerPrefs or saved scores, then either plays the example
 * level, visits the lobby or builds objects directly, and reads their texts, materials and clips.
 * The Gate and ScoreBoard helpers build objects in the current scene and play a frame so their
 * start logic reads the saved data.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs 6 to 11: what the office, the gates, the score board, the certificate and the
/// announcements show, and the rules they rest on.</summary>
public class OfficeTests : EngineTest
{
    /// <summary>
    /// This is the scene name that the constructor defines and that VisitLobby loads.
    /// </summary>
    private const string Lobby = "1-0_Lobby1";

    /// <summary>
    /// xUnit creates a fresh instance for every test, so this setup runs before each one.
    /// </summary>
    public OfficeTests()
    {
        ExampleLevel.Register();
        Engine.DefineScene(Lobby, () =>
        {
            // The office is built first because the announcer below is wired to the display that
            // BuildOffice creates.
            ExampleLevel.BuildOffice();
            GameObject announcer = new GameObject("Announcer");
            AnnouncementScript announcements = announcer.AddComponent<AnnouncementScript>();
            announcements.source = announcer.AddComponent<AudioSource>();
            announcements.progressScript = Find<DisplayInZentrale>("LevelScoreInZentrale");
            announcements.levelAnnouncements = new[] { ExampleLevel.Clip("Factory", 3), ExampleLevel.Clip("Welcome", 3) };
            // Ten two-second promotion clips are named "Promotion0" to "Promotion9", so tests can
            // tell by the clip name which one is chosen.
            announcements.promotionAnnouncements = Enumerable.Range(0, 10).Select(i => ExampleLevel.Clip("Promotion" + i, 2)).ToArray();
            announcements.randomAnnouncements = new[] { ExampleLevel.Clip("RandomA", 3), ExampleLevel.Clip("RandomB", 3) };
            announcements.jingleAnnouncement = ExampleLevel.Clip("Jingle", 2);
        });
    }

    /// <summary>
    /// The display is looked up on every access because each scene load replaces it. A cached
    /// reference would point at a destroyed object.
    /// </summary>
    private static DisplayInZentrale Display { get { return Find<DisplayInZentrale>("LevelScoreInZentrale"); } }

    private static AudioSource VisitLobby()
    {
        SceneManager.LoadScene(Lobby);
        // Two frames let the lobby's builder run and the announcer pick its clip before the
        // AudioSource is returned.
        Engine.PlayFrames(2);
        return Find<AudioSource>("Announcer");
    }

    [Fact]
    public void CentralDisplayTotalsSavedRobotsAndSwitchesOnUnlocks()
    {
        // The display reads the "1_0" key as the saved-robot total, so seeding 5 shows "5 saved
        // Robots".
        PlayerPrefs.SetInt("1_0", 5);
        ExampleLevel.Start();
        Assert.Equal("5 saved Robots", Display.savedRobotsText.text);
        Assert.Equal("1 to unlock\nnext area.", Display.nextLevelText.text);
        Assert.Equal("Trainee", Display.statusText.text);
        Assert.False(Display.unlockedThings[1].activeSelf);
        // Playing the example level to its end adds one saved robot and one robot out of order. At
        // 6 the rank becomes Operator, unlock 1 switches on, and the next area is 3 robots away,
        // where at 5 it was 1 away.
        ExampleLevel.PlayToEnd();
        Assert.Equal("6 saved Robots", Display.savedRobotsText.text);
        Assert.Equal("3 to unlock\nnext area.", Display.nextLevelText.text);
        Assert.Equal("Operator", Display.statusText.text);
        Assert.True(Display.unlockedThings[1].activeSelf);
        Assert.False(Display.unlockedThings[2].activeSelf);
        Assert.Equal("1 Robots\nout of Order", Find<TextMesh>("DeadRobotsCounter").text);
        Assert.Equal("You got a promotion and\naccess to a new area.", Display.bildschirmMitteScript.overallProgress.text);
    }

    [Fact]
    public void CentralDisplayTextsAtTheItemBoundaryAndTheLastLevel()
    {
        LoadExampleLevel();
        // At 21 the next area is one robot away. At 22 the text switches to counting toward the
        // next item, which is 4 away.
        PlayerPrefs.SetInt("1_0", 21);
        Display.updateScoreText(0);
        Assert.Equal("1 to unlock\nnext area.", Display.nextLevelText.text);
        PlayerPrefs.SetInt("1_0", 22);
        Display.updateScoreText(0);
        Assert.Equal("4 to unlock\nthe next item.", Display.nextLevelText.text);
        PlayerPrefs.SetInt("1_0", 35);
        Display.updateScoreText(0);
        Assert.Equal("Manager", Display.statusText.text);
        Assert.False(Display.unlockedThings[9].activeSelf);
        // Language 1 switches every text to German. At 36 everything is unlocked, the top rank is
        // shown and unlock 9 turns on, whereas at 35 it was still off with the rank Manager.
        LocalizationScript.LANGUAGE = 1;
        PlayerPrefs.SetInt("1_0", 36);
        Display.updateScoreText(0);
        Assert.Equal("Alles\nfreigeschaltet", Display.nextLevelText.text);
        Assert.Equal("36 Roboter\ngerettet", Display.savedRobotsText.text);
        Assert.Equal("Vizepräsident", Display.statusText.text);
        Assert.True(Display.unlockedThings[9].activeSelf);
        // With an empty levelUnlocks array, the test expects the status text from the previous
        // call to be left unchanged.
        PlayerPrefs.SetInt("1_0", 0);
        Display.levelUnlocks = new int[0];
        Display.updateScoreText(0);
        Assert.Equal("Vizepräsident", Display.statusText.text);
    }

    [Fact]
    public void OfficeMonitorAlternatesResultAndRobotStatus()
    {
        PlayerPrefs.SetInt("1_0", 5);
        ExampleLevel.Start();
        FinishScript finish = Find<FinishScript>("Finish");
        // The test plays until two robots have either finished or died, so the level's first
        // results reach the monitor.
        PlayUntil(() => finish.getScore() + finish.getDead() == 2);
        BildschirmMitteScript monitor = Display.bildschirmMitteScript;
        // The monitor first shows the robot status with the silhouettes. After 0.3 s the job and
        // area icons have moved to index 1. It then swaps to the evaluation after 2 s and back
        // after 2 s more.
        Assert.Equal("Mendable", monitor.robotStatus.text);
        Assert.Equal("Robot Status", monitor.screenCation.text);
        Assert.True(monitor.silluettes.activeSelf);
        Assert.False(monitor.overallProgress.gameObject.activeSelf);
        Engine.PlaySeconds(0.3f);
        Assert.Equal("JobIcon_1", monitor.loopMaterialTextureJob.material.mainTexture.name);
        Assert.Equal("AreaIcon_1", monitor.loopMaterialTextureArea.material.mainTexture.name);
        Engine.PlaySeconds(2f);
        Assert.Equal("Evaluation:", monitor.screenCation.text);
        Assert.True(monitor.overallProgress.gameObject.activeSelf);
        Assert.False(monitor.silluettes.activeSelf);
        Engine.PlaySeconds(2f);
        Assert.Equal("Robot Status", monitor.screenCation.text);
        // resetScreen stops the swapping and sets the job icon back to index 0.
        monitor.resetScreen();
        AssertRobotStatusStays(monitor);
        Assert.Equal("JobIcon_0", monitor.loopMaterialTextureJob.material.mainTexture.name);
        // After this call the silhouettes show again 2.1 s later. SetLevelEndStatus(true) then
        // stops the swapping once more.
        monitor.levelDoneAndSetScreenStatus(false, false, false, 0, 1, 6);
        Engine.PlaySeconds(2.1f);
        Assert.True(monitor.silluettes.activeSelf);
        monitor.SetLevelEndStatus(true);
        AssertRobotStatusStays(monitor);
    }

    private static void AssertRobotStatusStays(BildschirmMitteScript monitor)
    {
        // The helper checks twice, 4 s apart, which spans two of the 2-second swaps seen above. A
        // monitor that still alternated would fail one of the checks.
        for (int check = 0; check < 2; check++)
        {
            Assert.Equal("Robot Status", monitor.screenCation.text);
            Assert.True(monitor.silluettes.activeSelf);
            Assert.False(monitor.robotStatus.gameObject.activeSelf);
            Assert.False(monitor.overallProgress.gameObject.activeSelf);
            Engine.PlaySeconds(4f);
        }
    }

    [Fact]
    public void OfficeMonitorResultTextsAndRatings()
    {
        LoadExampleLevel();
        BildschirmMitteScript monitor = Display.bildschirmMitteScript;
        // With no flags set and none saved, the text is one of three failure lines picked at
        // random, so only membership is checked.
        monitor.levelDoneAndSetScreenStatus(false, false, false, 0, 0, 3);
        Assert.Contains(monitor.overallProgress.text, new[] { "Think of your career!", "Do not destroy the robots.", "Try again, please." });
        // The fifth argument is the saved count shown in the text. Setting the first and third
        // flags gives the office-item text, and also setting the second adds the promotion.
        monitor.levelDoneAndSetScreenStatus(false, false, false, 0, 2, 3);
        Assert.Equal("You saved 2 robots", monitor.overallProgress.text);
        monitor.levelDoneAndSetScreenStatus(true, false, true, 1, 1, 24);
        Assert.Equal("You got something\nfor your office.", monitor.overallProgress.text);
        monitor.levelDoneAndSetScreenStatus(true, true, true, 1, 1, 24);
        Assert.Equal("You got a promotion and\nsomething for your office.", monitor.overallProgress.text);
        LocalizationScript.LANGUAGE = 1;
        monitor.levelDoneAndSetScreenStatus(false, false, false, 0, 2, 3);
        Assert.Equal("Sie haben 2\nRoboter gerettet", monitor.overallProgress.text);
        LocalizationScript.LANGUAGE = 0;
        // With maxRobots at 5, the rating for 5 saved is "Perfect job", for 4 "Well done" and for
        // 0 "Failure".
        Find<LevelScoreScript>("ScoreObject").maxRobots = 5;
        Assert.Equal("Perfect job", monitor.showRobotStatus(5));
        Assert.Equal("Well done", monitor.showRobotStatus(4));
        Assert.Equal("Failure", monitor.showRobotStatus(0));
    }

    /// <summary>
    /// Each gate gets one green and one red material per example robot, five child renderers, a
    /// "Needed" text and a door light.
    /// </summary>
    private static StatisticUeberTor Gate(int needed)
    {
        GameObject gate = new GameObject("Gate" + needed);
        StatisticUeberTor statistic = gate.AddComponent<StatisticUeberTor>();
        statistic.robotsNeededForAcces = needed;
        statistic.greenMaterials = ExampleLevel.Robots.Select(r => new Material()).ToArray();
        statistic.redMaterials = ExampleLevel.Robots.Select(r => new Material()).ToArray();
        statistic.robotRenderers = ExampleLevel.Children(gate, "", 5).Select(r => r.GetComponent<Renderer>()).ToArray();
        statistic.neededRobotsText = ExampleLevel.Child<TextMesh>(gate, "Needed");
        statistic.gateCollider = gate.AddComponent<BoxCollider>();
        statistic.doorLight = ExampleLevel.Child<Transform>(gate, "DoorLight").gameObject;
        return statistic;
    }

    [Fact]
    public void GatesOpenOnlyWithEnoughSavedRobots()
    {
        // The two saved scores add up to 2 + 3 = 5. The gate needing 5 opens, and the gate needing
        // 12 shows 12 - 5 = 7.
        PlayerPrefs.SetInt("1_1", 2);
        PlayerPrefs.SetInt("2_0", 3);
        // The robot at index 0 has status 2 and gets its green material, while index 1 has status
        // 1 and gets its red one. Index 2 has no status saved, so it is not green.
        PlayerPrefs.SetInt("1_1AliceStatus", 2);
        PlayerPrefs.SetInt("1_1BobStatus", 1);
        StatisticUeberTor open = Gate(5), closed = Gate(12);
        Engine.PlayFrames(1);
        Assert.True(open.doorLight.activeSelf);
        Assert.True(open.gateCollider.enabled);
        Assert.False(open.neededRobotsText.gameObject.activeSelf);
        Assert.Same(open.greenMaterials[0], open.robotRenderers[0].material);
        Assert.Same(open.redMaterials[1], open.robotRenderers[1].material);
        Assert.NotSame(open.greenMaterials[2], open.robotRenderers[2].material);
        Assert.False(closed.doorLight.activeSelf);
        Assert.False(closed.gateCollider.enabled);
        // A closed gate disables its robot renderers and its collider.
        Assert.False(closed.robotRenderers[0].enabled);
        Assert.Equal("7", closed.neededRobotsText.text);
    }

    private static GameObject[] ScoreBoard()
    {
        // This object is not referenced anywhere else, so it is found by its exact name when the
        // test checks it together with "Monthly".
        new GameObject("Mitarbeiter des Monats").AddComponent<MeshRenderer>();
        GameObject monthly = new GameObject("Monthly");
        monthly.AddComponent<MeshRenderer>();
        monthly.AddComponent<MitarbeiterDesMonats>();
        GameObject board = new GameObject("Board");
        // The panels are named "Level_0" to "Level_4", and each one gets three star renderers and
        // five silhouettes, all suffixed with its own index.
        GameObject[] panels = ExampleLevel.Children(board, "Level_", 5);
        for (int i = 0; i < 5; i++)
        {
            foreach (string part in new[] { "GoldStar_", "SilberStar_", "BronceStar_" }) ExampleLevel.Child<MeshRenderer>(panels[i], part + i);
            foreach (string letter in new[] { "A", "B", "C", "D", "E" }) ExampleLevel.Child<MeshRenderer>(panels[i], "Silluette_" + i + letter);
        }
        board.AddComponent<UIPanelScores>().pannels = panels;
        // One frame lets UIPanelScores read the saved scores before the caller asserts.
        Engine.PlayFrames(1);
        return panels;
    }

    private static bool Shown(string name) { return Find<MeshRenderer>(name).enabled; }

    [Fact]
    public void ScoreBoardShowsFinishedLevelsAndTheEmployeeOfTheMonth()
    {
        // A level saved with all 2s shows all three stars. A single 1 among them drops the gold
        // star.
        new LevelScoreObject("1_AllTogetherNow", new[] { 2, 2, 2, 2, 2 }).saveScoreData();
        new LevelScoreObject("2_CrossoverStory", new[] { 2, 2, 2, 2, 1 }).saveScoreData();
        GameObject[] panels = ScoreBoard();
        Assert.True(Shown("GoldStar_1") && Shown("SilberStar_1") && Shown("BronceStar_1"));
        Assert.True(!Shown("GoldStar_2") && Shown("SilberStar_2") && Shown("BronceStar_2"));
        Assert.Equal(Color.red, Find<Renderer>("Silluette_2C").material.color);
        Assert.Equal(Color.green, Find<Renderer>("Silluette_2D").material.color);
        // Panel 2 has a saved score and is active. Panel 3 has none and stays hidden.
        Assert.True(panels[2].activeSelf);
        Assert.False(panels[3].activeSelf);
        Assert.False(Shown("Mitarbeiter des Monats") || Shown("Monthly"));
        // Once these further levels are saved with all 2s, the board is rebuilt after
        // Engine.Reset, and the employee of the month is then shown.
        foreach (string level in new[] { "2_CrossoverStory", "3_SwitchPalace", "4_ParallelComputing", "9_GravityFails" })
            new LevelScoreObject(level, new[] { 2, 2, 2, 2, 2 }).saveScoreData();
        Engine.Reset();
        ScoreBoard();
        Assert.True(Shown("Mitarbeiter des Monats") && Shown("Monthly"));
    }

    [Fact]
    public void SaveFileHoldingAnotherTypeIsRefused()
    {
        // A save file holding a List<int> instead of score data makes the ScoreData constructor
        // throw SerializationException.
        using (FileStream file = File.Create(Path.Combine(Application.persistentDataPath, "save.dat")))
            new BinaryFormatter().Serialize(file, new List<int> { 2 });
        Assert.Throws<SerializationException>(() => new ScoreData());
    }

    [Fact]
    public void CertificateShowsTheDeadRobots()
    {
        // The certificate reads the "DeadRobots" key on its first frame.
        PlayerPrefs.SetInt("DeadRobots", 3);
        GameObject certificate = new GameObject("Urkunde");
        certificate.AddComponent<TextMesh>();
        certificate.AddComponent<UrkundenScript>();
        Engine.PlayFrames(1);
        Assert.Equal("3 Robots\nout of Order", certificate.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void AnnouncementsWelcomePromoteAndFollowRandomly()
    {
        // With 5 saved, the first lobby visit plays the welcome clip and the second plays the
        // first promotion clip.
        PlayerPrefs.SetInt("1_0", 5);
        Assert.Equal("Welcome", VisitLobby().clip.name);
        AudioSource source = VisitLobby();
        Assert.Equal("Promotion0", source.clip.name);
        Assert.True(source.isPlaying);
        AnnouncementScript announcements = Find<AnnouncementScript>("Announcer");
        // The first random clip is expected after 52.1 s and is still set 39 s later. After 31 s
        // more, the second random clip replaces it.
        Engine.PlaySeconds(2f + 3f + 45f + 2.1f);
        Assert.Same(announcements.randomAnnouncements[0], source.clip);
        Engine.PlaySeconds(39f);
        Assert.Same(announcements.randomAnnouncements[0], source.clip);
        Engine.PlaySeconds(31f);
        Assert.Same(announcements.randomAnnouncements[1], source.clip);
    }

    [Fact]
    public void PromotionIsAnnouncedOnlyWhenNewlyReached()
    {
        PlayerPrefs.SetInt("1_0", 5);
        // Once a promotion has been announced, a later visit at the same total plays nothing.
        VisitLobby();
        VisitLobby();
        Assert.False(VisitLobby().isPlaying);
        // Reaching 6 gives a new rank, and its clip "Promotion1" is chosen on the second visit
        // after the change.
        PlayerPrefs.SetInt("1_0", 6);
        VisitLobby();
        Assert.Equal("Promotion1", VisitLobby().clip.name);
    }
}
