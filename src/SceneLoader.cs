/*
 * Loads a scene behind a loading screen. The coroutine fades blackScreen in and replaces the
 * current scenes with a loading scene chosen by the target's name. It then fades back out and
 * loads the target additively on top. It keeps the loading scene up for at least two seconds, then
 * hides the object tagged LoadingScreen and has the navigator refresh its viewer reference.
 * GoToScene starts this coroutine on this component.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader : MonoBehaviour {
    public void GoToScene(string sceneName, Animator blackScreen, ShowroomNavigator navigator)
    {
        Debug.Log("Loading Scene!");
        StartCoroutine(LoadScene(sceneName, blackScreen, navigator));
    }

    public IEnumerator LoadScene(string sceneName, Animator blackScreen, ShowroomNavigator navigator)
    {
        // blackScreen may be null, which skips both fades and their half-second waits.
        if (blackScreen)
        {
            blackScreen.SetBool("visible", true);
            yield return new WaitForSeconds(0.5f);
        }
        switch (sceneName)
        {
            case "Main Menu":
                // LoadLevelAsync replaces all loaded scenes; VideoScene2 and SpaceJourney2 share
                // one loading scene, and unlisted names use the default one.
                yield return Application.LoadLevelAsync("LoadingSceneMenu");
                break;
            case "VideoScene2":
               yield return Application.LoadLevelAsync("LoadingSceneSpace");
                break;
            case "SpaceJourney2":
                yield return Application.LoadLevelAsync("LoadingSceneSpace");
                break;
            case "Valley":
                yield return Application.LoadLevelAsync("LoadingSceneValley");
                break;
            case "Gallery":
                yield return Application.LoadLevelAsync("LoadingSceneGallery");
                break;
            case "JumpGame":
                yield return Application.LoadLevelAsync("LoadingSceneJumpGame");
                break;
            case "0_IntroScene":
                yield return Application.LoadLevelAsync("LoadingSceneRoboTrapsIntroScene");
                break;
            default:
                yield return Application.LoadLevelAsync("LoadingSceneRoboTrapsDefault");
                break;
        }

        //Blackscreen after loading of the "LoadingScene"
        if (blackScreen)
        {
            blackScreen.SetBool("visible", false);
            yield return new WaitForSeconds(0.5f);
        }
        // The two-second minimum is measured from here: if the additive load takes 0.8 s, a
        // further 1.2 s is waited.
        float endTime = Time.time + 2;
        yield return Application.LoadLevelAdditiveAsync(sceneName);
        if (Time.time < endTime)
        {
            Debug.LogError("MinTime has not yet passed in LoadingScene. Waiting.");
            yield return new WaitForSeconds(endTime - Time.time);
        }
        UnloadLoadingScene();
        navigator.updateViewerReference();
    }

    /// <summary>
    /// The loading scene stays loaded; only the first object found with the LoadingScreen tag is
    /// deactivated.
    /// </summary>
    private void UnloadLoadingScene()
    {
        GameObject loadingScreen = GameObject.FindGameObjectWithTag("LoadingScreen");

        if (loadingScreen)
        {
            loadingScreen.SetActive(false);
        }
    }
}
