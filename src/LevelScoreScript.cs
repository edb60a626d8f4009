/*
 * Keeps the best robot count per level in PlayerPrefs under the key buildingIndex_levelIndex, e.g.
 * 1_3, and each robot's status under that key plus a robot suffix. setScore must run before
 * setRobotStatus, because it sets the fields that decide whether statuses are written.
 */
using UnityEngine;

public class LevelScoreScript : MonoBehaviour
{
    [Header("Important! Level Index")]
    public int buildingIndex;
    public int levelIndex;
    public int maxRobots = 5;
     public bool robotsHaveToSurvive = true;
    private int lastSavedRobots;
    private int survivedRobots;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void setScore(int survivedRobots)
    {
       
        // A missing key reads as 0, so any positive first result is stored.
        lastSavedRobots = PlayerPrefs.GetInt(buildingIndex + "_" + levelIndex);
        this.survivedRobots = survivedRobots;
        //only take new value when robots saved are better than before!!! 
        //if Level has no robot to save: survivedRobots return value is obsolete!!
        if (lastSavedRobots < survivedRobots ||  !robotsHaveToSurvive )
        {
            PlayerPrefs.SetInt(buildingIndex + "_" + levelIndex, survivedRobots);
        }

        GameObject scoreObject = GameObject.Find("LevelScoreInZentrale");
        DisplayInZentrale displayInZentrale = scoreObject.GetComponent<DisplayInZentrale>();
        // Refreshes the central display with this run's count, even when the stored best did not
        // change.
        displayInZentrale.updateScoreText(survivedRobots);
    }
    public void setRobotStatus(int aliceStatus, int bobStatus, int clarcStatus, int dennisStatus, int ernestStatus)
    {
        // Statuses are written only when this run strictly beat the previous best.
        if (lastSavedRobots >= survivedRobots)
        {

        }
        else
        {
            PlayerPrefs.SetInt(buildingIndex + "_" + levelIndex + "AliceStatus", aliceStatus);
            PlayerPrefs.SetInt(buildingIndex + "_" + levelIndex + "BobStatus", bobStatus);
            PlayerPrefs.SetInt(buildingIndex + "_" + levelIndex + "ClarcStatus", clarcStatus);
            PlayerPrefs.SetInt(buildingIndex + "_" + levelIndex + "DennisStatus", dennisStatus);
            PlayerPrefs.SetInt(buildingIndex + "_" + levelIndex + "ErnestStatus", ernestStatus);

        }
    }
}
