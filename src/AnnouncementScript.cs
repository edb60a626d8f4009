/*
 * Plays voice announcements through one AudioSource depending on which scene was loaded. Level
 * announcements play only on a scene's first visit, tracked by PlayerPrefs keys. Promotion clips
 * play once each when the saved-robot total from PlayerPrefs reaches thresholds in
 * progressScript.levelUnlocks. In some scenes random announcements follow a jingle at intervals.
 * OnLevelWasLoaded picks the branch by scene name, and checkForPromotion switches random playback
 * off. The waitWhilePlaying coroutine switches it back on in build indices 1, 3, 8 and 16 once any
 * promotion clip has had time to finish. Update then times playRandom, which cycles through the
 * shuffled randomAnnouncements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnnouncementScript : MonoBehaviour
{
    /// <summary>
    /// Static, so the setting is shared by every instance and survives scene loads; when false,
    /// OnLevelWasLoaded does nothing at all.
    /// </summary>
    public static bool useAnnouncements = true;
    public DisplayInZentrale progressScript;
    public AudioClip[] levelAnnouncements;
    private int levelIndex;
    public AudioClip jingleAnnouncement;
    public AudioClip[] randomAnnouncements;
    /// <summary>
    /// Position in the shuffled randomAnnouncements; playRandom wraps it back to 0 after the last
    /// clip.
    /// </summary>
    private int randomAnnouncementIndex=0;
    private bool randomOn = false;
    /// <summary>
    /// The first wait is 45 seconds; after each random announcement resetRandomTime replaces it
    /// with a value from 40 to 69 seconds.
    /// </summary>
    private float timeToWaitForNextRandomAnnouncement = 45f;
    private float timeSinceLastRandomAnnouncement;
    /// <summary>
    /// Set while a waitWhilePlaying coroutine is pending, so checkForPromotion never starts a
    /// second one on top of it.
    /// </summary>
    public bool playingAndWaiting = false;
    public AudioClip[] promotionAnnouncements;
    public AudioSource source;
    /// <summary>
    /// When false, checkForPromotion returns immediately, so random announcements are never
    /// re-enabled either.
    /// </summary>
    private bool usePromotionSounds = true;

    public void Start()
    {
        // The array is shuffled in place once, so each run uses a different but fixed order of
        // random clips.
        RandomizeArray(randomAnnouncements);
    }

    public void Update()
    {
        // While random announcements are allowed, the next one plays once its wait has passed.
        if (randomOn)
        {
            timeSinceLastRandomAnnouncement += Time.deltaTime;
            if (timeSinceLastRandomAnnouncement >= timeToWaitForNextRandomAnnouncement)
            {
                // The counter restarts before the coroutine begins, so the next wait is measured
                // from this moment; resetRandomTime then draws its length.
                timeSinceLastRandomAnnouncement = 0;
                StartCoroutine(playRandom());
                resetRandomTime();
            }
        }
    }

    /// <summary>
    /// In-place Fisher–Yates shuffle: each slot i, from the end downward, swaps with a random slot
    /// from 0 to i inclusive (the int Random.Range excludes its maximum, hence i + 1); with three
    /// clips, i = 2 picks from 0..2 and i = 1 from 0..1.
    /// </summary>
    private static void RandomizeArray(AudioClip[] original)
    {
        for (int i = original.Length - 1; i > 0; i--)
        {
            int rnd = Random.Range(0, i + 1);
            var temp = original[i];
            original[i] = original[rnd];
            original[rnd] = temp;
        }
    }

    /// <summary>
    /// Unity calls this after each scene load with that scene's build index; the branch is chosen
    /// by the active scene's name.
    /// </summary>
    public void OnLevelWasLoaded(int levelIndex)
    {
        if (useAnnouncements)
        {
            string sceneName = SceneManager.GetActiveScene().name;
            switch (sceneName)
            {
                case "0-0_factorySite":
                    // PlayerPrefs persists between sessions, so the key "PlayedScene_<index>"
                    // makes this announcement play only on the very first visit ever.
                    if (!PlayerPrefs.HasKey("PlayedScene_" + levelIndex))
                    {
                        PlayerPrefs.SetInt("PlayedScene_" + levelIndex, 1);
                        Debug.Log("Playing Level " + levelIndex + " for the first time");

                        source.Stop();
                        source.clip = levelAnnouncements[0];
                        source.Play();
                        source.playOnAwake = true;
                    }
                    else
                    {
                        // On later visits the lobby plays any newly earned promotion instead.
                        checkForPromotion();
                    }
                    break;

                // Credits, the interaction tutorial and the intro are kept silent, with random
                // announcements off.
                case "0_Credits":
                    randomOn = false;
                    source.playOnAwake = false;
                    source.Stop();
                    break;

                case "1-0_Lobby1":
                    //Lobby 1
                    if (!PlayerPrefs.HasKey("PlayedScene_" + levelIndex))
                    {
                        PlayerPrefs.SetInt("PlayedScene_" + levelIndex, 1);
                        Debug.Log("Playing Level " + levelIndex + " for the first time");

                        source.Stop();
                        source.clip = levelAnnouncements[1];
                        source.Play();
                        source.playOnAwake = true;
                    }
                    else
                    {
                        checkForPromotion();
                    }
                    break;

                case "2-0_Lobby2":
                    //Lobby 2: 
                    checkForPromotion();
                    break;

                case "3-0_Lobby3":
                    //Lobby 3:
                    checkForPromotion();
                    break;

                case "0_3-InteractionTutorial":
                    randomOn = false;
                    source.playOnAwake = false;
                    source.Stop();
                    break;

                case "0_Vorspann":
                    randomOn = false;
                    source.playOnAwake = false;
                    source.Stop();
                    break;

                // Every other scene is a level: random announcements stop, and the level
                // announcement plays on its first visit.
                default:
                    randomOn = false;
                    source.Stop();
                    source.playOnAwake = false;
                    source.Stop();

                    if (!PlayerPrefs.HasKey("PlayedScene_" + levelIndex))
                    {
                        PlayerPrefs.SetInt("PlayedScene_" + levelIndex, 1);
                        Debug.Log("Playing Level " + levelIndex + " for the first time");

                        source.Stop();
                        // Build index 7 uses element 5 and index 9 uses element 6, so the offset
                        // change above 8 keeps the clips consecutive without repeating one.
                        if (levelIndex > 8 && levelAnnouncements.Length >= levelIndex - 3)
                        {
                            //sceneIndex - 3 to continue at the end of the array (line 10), so there are no doubles
                            source.clip = levelAnnouncements[levelIndex - 3];
                        }
                        else
                        {
                            source.clip = levelAnnouncements[levelIndex - 2];
                        }
                        source.Play();
                        source.playOnAwake = true;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Each threshold levelUnlocks[i] for i ≥ 1 that the saved total meets unlocks promotion clip i
    /// - 1, played at most once ever. If several qualify in one call, each overwrites source.clip
    /// and only the last one plays; with unlocks {0, 5, 12}, a total of 12 and no keys set, clips 0
    /// and 1 are both marked as played but only clip 1 is heard.
    /// </summary>
    private void checkForPromotion()
    {
        if (usePromotionSounds)
        {
            source.playOnAwake = false;
            bool playInThisLevel = false;
            // Random announcements stay off until waitWhilePlaying turns them back on.
            randomOn = false;
            int totalSavedRobots = 0;
            if (PlayerPrefs.HasKey("totalSavedRobots"))
            {
                totalSavedRobots = PlayerPrefs.GetInt("totalSavedRobots");
            }
            // Stays 0 when nothing new plays, so the wait ends almost at once.
            float promotionTimer = 0;

            int[] unlocks = progressScript.levelUnlocks;
            for (int i = 1; i < unlocks.Length; i++)
            {
                int unlockCount = unlocks[i];
                if (totalSavedRobots >= unlockCount)
                {
                    int j = i - 1;
                    if (!PlayerPrefs.HasKey("PlayedPromotionSound_" + j))
                    {
                        PlayerPrefs.SetInt("PlayedPromotionSound_" + j, 1);
                        playInThisLevel = true;
                        source.Stop();
                        source.clip = promotionAnnouncements[j];
                        promotionTimer = source.clip.length + 3f;
                    }
                }
            }

            if (playInThisLevel)
            {
                source.Play();
                source.playOnAwake = true;
            }

            // If a wait is already pending, no new one starts and the earlier wait's duration
            // applies.
            if (!playingAndWaiting)
            {
                playingAndWaiting = true;
                StartCoroutine(waitWhilePlaying(promotionTimer));
            }
        }
    }

    /// <summary>
    /// The active scene is read only after the wait, so a scene change during the wait decides
    /// whether random announcements resume.
    /// </summary>
    private IEnumerator waitWhilePlaying(float timeToWait)
    {
        Debug.Log("Waiting because of played promotion for " + timeToWait + " seconds.");
        yield return new WaitForSeconds(timeToWait);
        playingAndWaiting = false;
        int index = SceneManager.GetActiveScene().buildIndex;

        switch(index)
        {
            //The lobbys
            case 1:
                randomOn = true;
                Debug.Log("Allowing random Announcements again!");
                break;

            case 3:
                randomOn = true;
                Debug.Log("Allowing random Announcements again!");
                break;

            case 8:
                randomOn = true;
                Debug.Log("Allowing random Announcements again!");
                break;

            case 16:
                randomOn = true;
                Debug.Log("Allowing random Announcements again!");
                break;

            //Print for all other scenes -> no random announcement activated
            default:
                Debug.Log("Not allowing random Announcements currently!");
                break;
        } 
    }

    /// <summary>
    /// The jingle uses PlayOneShot so it does not replace source.clip. After 2 seconds the next
    /// clip plays only if randomOn is still true, since a scene load may have turned it off
    /// meanwhile. The index wraps, so with 4 clips it goes 3 → 0.
    /// </summary>
    private IEnumerator playRandom()
    {
        source.playOnAwake = false;
        source.Stop();
        source.PlayOneShot(jingleAnnouncement);
        yield return new WaitForSeconds(2);
        if (randomOn == true)
        {
            source.clip = randomAnnouncements[randomAnnouncementIndex];
            source.Play();
            randomAnnouncementIndex = (randomAnnouncementIndex + 1) % randomAnnouncements.Length;
        }
    }

    private void resetRandomTime()
    {
        // The int overload of Random.Range excludes its maximum, so the wait is 40 to 69 whole
        // seconds.
        timeToWaitForNextRandomAnnouncement = 40f + Random.Range(0, 30);
    }
}
