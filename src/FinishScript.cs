/*
 * Counts this level's saved and dead robots, each robot name at most once. The first outcome for a
 * name is forwarded to the RobotStatus object's LevelStatisticsScript with status 2 for saved or 1
 * for dead.
 */
using UnityEngine;
using System.Collections;

public class FinishScript : MonoBehaviour {

	public bool musicEnds = true;
    private int score;
    private int dead;
	private float secondsToWaitToNextLevel = 3f;
    private SpawningScript spawningScript;
    private LevelStatisticsScript levelStatisticsScript;
	private ArrayList usedNames;


	// Use this for initialization
	void Start () {
		if (GameObject.Find ("RobotStatus") != null) {
			levelStatisticsScript = GameObject.Find ("RobotStatus").GetComponent<LevelStatisticsScript> ();
		} else {
			Debug.Log ("There's no RobotStatus-Object.");
		}
		usedNames = new ArrayList ();
	}

    public void IncreaseScore(string robotName)
    {
		if (!IsAlreadyUsed (robotName)) {
			score++;
			if (levelStatisticsScript != null) {
				levelStatisticsScript.updateRobot (robotName, 2);
			}
		}
    }
    public void IncreaseDead(string robotName)
    {
		// If no LevelStatisticsScript was found, the short-circuit skips IsAlreadyUsed, so the
		// name is not recorded and no death is counted.
		if (levelStatisticsScript!=null &&!IsAlreadyUsed (robotName)) {
            dead ++;
			PlayerPrefs.SetInt ("DeadRobots", PlayerPrefs.GetInt ("DeadRobots") + 1);
			levelStatisticsScript.updateRobot (robotName, 1);
		}
    }
    public int getDead()
    {
        return dead;
    }
    public int getScore()
    {
        return score;
    }

	/// <summary>
	/// Records the name on its first query and returns false; every later query with the same name
	/// returns true.
	/// </summary>
	bool IsAlreadyUsed(string robotName){
		bool isUsed = false;
		foreach (string name in usedNames) {
			if (robotName == name) {
				isUsed = true;
			}
		}
		if(!isUsed){
			usedNames.Add (robotName);
		}
		return isUsed;
	}
   
}
