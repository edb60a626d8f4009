/*
 * These tests check the in-level and menu controls, the level-end and menu panels, the intro sign,
 * the save wipe, scene loading and the level music. Most tests register build scenes and a builder
 * for each scene with Engine, load a scene, press keys and then assert on Time.timeScale, the
 * active scene and which objects are active. The Music helper builds the persistent music object
 * and Load waits for the new scene to settle. The two clips are static so that every scene builder
 * reuses the same instances.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs 12 to 17 and 20: controls, panels, the save wipe, scene loading and music.</summary>
public class ControlTests : EngineTest
{
    /// <summary>
    /// The clips are created once for the class, so several scene builders share the same
    /// instances. The music test relies on this when it compares clips with Assert.Same.
    /// </summary>
    private static readonly AudioClip levelMusic = ExampleLevel.Clip("LevelMusic", 60), lobbyMusic = ExampleLevel.Clip("LobbyMusic", 60);

    private static void Music(AudioClip clip)
    {
        // The "Music" tag is what FindGameObjectsWithTag counts, and the "Music" name is what
        // GameObject.Find looks up.
        GameObject music = new GameObject("Music") { tag = "Music" };
        music.AddComponent<AudioSource>().clip = clip;
        music.AddComponent<ConsecutiveLevelMusicScript>();
    }

    private static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // Two frames pass after the load so the new scene is active and its builder's objects
        // exist before the caller reads ActiveScene or calls Find.
        Engine.PlayFrames(2);
    }

    /// <summary>
    /// This is the empty string until a scene has been loaded, which lets the menu panel test
    /// detect that nothing was loaded.
    /// </summary>
    private static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

    [Fact]
    public void InLevelControlsPauseRestartAndLeave()
    {
        Engine.SetBuildScenes("Main Menu", "Menu", "1_AllTogetherNow");
        Engine.DefineScene("1_AllTogetherNow", () =>
        {
            Music(levelMusic);
            GameObject dialog = new GameObject("LeaveDialog");
            UIQuitgameScript quit = dialog.AddComponent<UIQuitgameScript>();
            quit.quitGameKey = KeyCode.Q;
            quit.cancelDialog = KeyCode.N;
            // The leave dialog starts hidden. The Escape and M keys open it and N closes it.
            dialog.SetActive(false);
            SceneControllingScript controls = new GameObject("Controls").AddComponent<SceneControllingScript>();
            controls.PauseResume = KeyCode.P;
            controls.Restart = KeyCode.R;
            controls.leaveGameObject = dialog;
            UI_MainMenueShortcut shortcut = new GameObject("Shortcut").AddComponent<UI_MainMenueShortcut>();
            shortcut.quitGameKey = KeyCode.M;
            shortcut.leaveGameObject = dialog;
        });
        Load("1_AllTogetherNow");
        // The dialog is captured before the restart so the test can later check that the reload
        // destroyed it.
        GameObject leave = Find<SceneControllingScript>("Controls").leaveGameObject;
        // P toggles the pause, switching Time.timeScale from 1 to 0 and back again.
        Press(KeyCode.P);
        Assert.Equal(0f, Time.timeScale);
        Press(KeyCode.P);
        Assert.Equal(1f, Time.timeScale);
        // Escape shows the leave dialog and pauses the game. N hides it again and resumes.
        Press(KeyCode.Escape);
        Assert.True(leave.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Press(KeyCode.N);
        Assert.False(leave.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Press(KeyCode.M);
        Assert.True(leave.activeSelf);
        // P is pressed while the dialog is open, then R reloads the level. Afterwards the time
        // scale must be 1 even though the game was paused.
        Press(KeyCode.P);
        Press(KeyCode.R);
        // A destroyed Unity object compares equal to null only through Unity's overloaded ==.
        // Assert.Null would fail here because the C# reference itself is still set.
        Assert.True(leave == null);
        Assert.Equal(1f, Time.timeScale);
        // The reloaded scene has a new dialog, so the reference is fetched again. The new dialog
        // starts hidden.
        leave = Find<SceneControllingScript>("Controls").leaveGameObject;
        Assert.False(leave.activeSelf);
        // Escape followed by Q leaves to the "Menu" scene. The music object is destroyed and the
        // time scale is reset to 1.
        Press(KeyCode.Escape);
        Press(KeyCode.Q);
        Assert.Equal("Menu", ActiveScene);
        Assert.Null(GameObject.Find("Music"));
        Assert.Equal(1f, Time.timeScale);
        // With isMainMenue set, Q quits the game. The test treats a frame count that stops
        // advancing over five frames as the sign that play has stopped.
        UIQuitgameScript mainMenu = new GameObject("MainMenuQuit").AddComponent<UIQuitgameScript>();
        mainMenu.isMainMenue = true;
        mainMenu.quitGameKey = KeyCode.Q;
        Press(KeyCode.Q);
        int frames = Time.frameCount;
        Engine.PlayFrames(5);
        Assert.Equal(frames, Time.frameCount);
    }

    [Fact]
    public void LevelFinishedPanelRestartsALostLevelElseLeaves()
    {
        // The builder lambda captures these locals, so changing them before a reload changes only
        // the next panel that gets built.
        bool lost = true, last = false;
        Engine.SetBuildScenes("Main Menu", "0_Lobby", "UrkundenScene", "1_AllTogetherNow");
        Engine.DefineScene("1_AllTogetherNow", () =>
        {
            Music(levelMusic);
            UILevelFinishedPanel panel = new GameObject("Panel").AddComponent<UILevelFinishedPanel>();
            panel.key = KeyCode.Return;
            panel.losePanel = lost;
            panel.isLastLevel = last;
        });
        Load("1_AllTogetherNow");
        GameObject before = GameObject.Find("Panel");
        // The panel already in the scene was built with losePanel true, so Return restarts the
        // same level. The time scale was set to 0 beforehand to check that the restart resets it.
        lost = false;
        Time.timeScale = 0;
        Press(KeyCode.Return);
        Assert.Equal("1_AllTogetherNow", ActiveScene);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(before == null);
        // The music object survives a restart of the same level.
        Assert.NotNull(GameObject.Find("Music"));
        Engine.PlayFrames(1);
        // The rebuilt panel has losePanel false, so Return leaves for "0_Lobby" and the music
        // object is destroyed.
        Press(KeyCode.Return);
        Assert.Equal("0_Lobby", ActiveScene);
        Assert.Null(GameObject.Find("Music"));
        // With isLastLevel set, Return goes to "UrkundenScene" instead of the lobby.
        last = true;
        Load("1_AllTogetherNow");
        Press(KeyCode.Return);
        Assert.Equal("UrkundenScene", ActiveScene);
    }

    [Fact]
    public void MenuPanelOpensWithItsObjectAndLoadsItsLevel()
    {
        Engine.SetBuildScenes("Main Menu", "1_AllTogetherNow");
        GameObject panel = new GameObject("MenuPanel");
        Animator animator = panel.AddComponent<Animator>();
        panel.AddComponent<InteractionObjectScript>().key = KeyCode.E;
        UIMenuPannel menu = panel.AddComponent<UIMenuPannel>();
        menu.key = KeyCode.Return;
        menu.levelString = "1_AllTogetherNow";
        Engine.PlayFrames(1);
        // Return does nothing until the panel has been opened, so no scene is loaded yet.
        Press(KeyCode.Return);
        Engine.PlayFrames(1);
        Assert.Equal("", ActiveScene);
        // E on the InteractionObjectScript sets the Animator bool "On". Any other key, here X,
        // clears it.
        Press(KeyCode.E);
        Assert.True(animator.GetBool("On"));
        Press(KeyCode.X);
        Assert.False(animator.GetBool("On"));
        // The panel is reopened and Return then loads levelString.
        Press(KeyCode.E);
        Press(KeyCode.Return);
        Assert.Equal("1_AllTogetherNow", ActiveScene);
    }

    [Fact]
    public void IntroductionSignShowsUntilItsKeyThenNeverAgain()
    {
        GameObject sign = new GameObject("Intro");
        sign.AddComponent<UIIntroductionSign>().key = KeyCode.Space;
        Engine.PlayFrames(1);
        Assert.True(sign.activeSelf);
        Press(KeyCode.Space);
        Assert.False(sign.activeSelf);
        // The second sign hides itself on its first frame. Dismissing the first sign is remembered
        // beyond that instance.
        GameObject again = new GameObject("IntroAgain");
        again.AddComponent<UIIntroductionSign>();
        Engine.PlayFrames(1);
        Assert.False(again.activeSelf);
    }

    [Fact]
    public void SaveWipeClearsAllPlayerPrefs()
    {
        PlayerPrefs.SetInt("1_1", 3);
        // onClickDelete removes every PlayerPrefs key, not just the score that was set.
        new GameObject("Delete").AddComponent<DeleteScript>().onClickDelete();
        Assert.False(PlayerPrefs.HasKey("1_1"));
        PlayerPrefs.SetInt("1_1", 3);
        // DeletSaveFileScript wipes PlayerPrefs on its first frame only when deleteSaveFiles is
        // true. By default it keeps them.
        new GameObject("Keep").AddComponent<DeletSaveFileScript>();
        Engine.PlayFrames(1);
        Assert.True(PlayerPrefs.HasKey("1_1"));
        new GameObject("Wipe").AddComponent<DeletSaveFileScript>().deleteSaveFiles = true;
        Engine.PlayFrames(1);
        Assert.False(PlayerPrefs.HasKey("1_1"));
    }

    [Fact]
    public void SceneLoaderShowsTheLoadingSceneThenTheTarget()
    {
        Engine.SetBuildScenes("Main Menu", "LoadingSceneGallery", "Gallery", "LoadingSceneValley", "Valley", "0_IntroScene");
        string[] targets = { "Gallery", "Valley" };
        foreach (string target in targets)
        {
            // Each target gets a loading scene named "LoadingScene" plus the target's name. That
            // scene holds a tagged loading screen, and the target holds the viewer that the
            // navigator should pick up.
            Engine.DefineScene("LoadingScene" + target, () => new GameObject("LoadingScreen") { tag = "LoadingScreen" });
            Engine.DefineScene(target, () => new GameObject(target + "Viewer") { tag = "MainCamera" });
        }
        GameObject loader = new GameObject("Loader");
        Animator fade = loader.AddComponent<Animator>();
        ShowroomNavigator navigator = loader.AddComponent<ShowroomNavigator>();
        SceneLoader sceneLoader = loader.AddComponent<SceneLoader>();
        // The loop reuses loader, fade and navigator across both loads, so these objects must
        // survive each scene change.
        foreach (string target in targets)
        {
            // The expected timeline follows. The fade's "visible" bool is set at once. After 0.6 s
            // the loading scene is active and the fade is cleared. After another 0.6 s the target
            // is loaded, but the loading screen still shows and navigator.viewer is not yet the
            // target's viewer. After 2 s more the screen hides and the viewer is assigned.
            sceneLoader.GoToScene(target, fade, navigator);
            Assert.True(fade.GetBool("visible"));
            Engine.PlaySeconds(0.6f);
            Assert.Equal("LoadingScene" + target, ActiveScene);
            Assert.False(fade.GetBool("visible"));
            GameObject screen = GameObject.Find("LoadingScreen");
            Engine.PlaySeconds(0.6f);
            Assert.NotNull(GameObject.Find(target + "Viewer"));
            Assert.True(screen.activeSelf);
            Assert.NotSame(GameObject.Find(target + "Viewer"), navigator.viewer);
            Engine.PlaySeconds(2f);
            Assert.False(screen.activeSelf);
            Assert.Same(GameObject.Find(target + "Viewer"), navigator.viewer);
        }
        JalousieScript blinds = loader.AddComponent<JalousieScript>();
        blinds.targetMaterial = new Material();
        blinds.randomLoadingTextures = new[] { new Texture2D { name = "Loading0" }, new Texture2D { name = "Loading1" } };
        blinds.welcomeTexture = new Texture2D { name = "Welcome" };
        // Outside "0_IntroScene" the blinds show one of the random loading textures. Inside that
        // scene they show the welcome texture.
        blinds.randomLoadingTexture();
        Assert.Contains(blinds.targetMaterial.mainTexture, blinds.randomLoadingTextures);
        Load("0_IntroScene");
        blinds.randomLoadingTexture();
        Assert.Same(blinds.welcomeTexture, blinds.targetMaterial.mainTexture);
        // goToMenu loads "Main Menu", which is active after one frame.
        loader.AddComponent<SplashScreenScript>().goToMenu();
        Engine.PlayFrames(1);
        Assert.Equal("Main Menu", ActiveScene);
    }

    [Fact]
    public void MusicPlaysOnThroughLoadsUntilAnotherClipReplacesIt()
    {
        Engine.SetBuildScenes("Main Menu", "1_AllTogetherNow", "2_CrossoverStory", "0_Lobby");
        Engine.DefineScene("1_AllTogetherNow", () => Music(levelMusic));
        Engine.DefineScene("2_CrossoverStory", () => Music(levelMusic));
        Engine.DefineScene("0_Lobby", () => Music(lobbyMusic));
        Load("1_AllTogetherNow");
        GameObject first = GameObject.Find("Music");
        Load("2_CrossoverStory");
        // Loading a second level with the same clip keeps the first music object and leaves it as
        // the only one tagged "Music".
        Assert.Same(first, Assert.Single(GameObject.FindGameObjectsWithTag("Music")));
        Load("0_Lobby");
        // The lobby uses a different clip, so the old music object is destroyed and only the
        // lobby's own object remains.
        Assert.True(first == null);
        Assert.Same(lobbyMusic, Assert.Single(GameObject.FindGameObjectsWithTag("Music")).GetComponent<AudioSource>().clip);
    }
}
