using UnityEngine;
using System.Linq;
/// <summary>
/// Shows its mesh only when the summed saved robots across the save file, divided by 5, equal
/// exactly 10. Example: a total of 50 gives 10.
/// </summary>
public class MitarbeiterDesMonats : MonoBehaviour {

	private int totalNrOfLevels = 5;

	// Use this for initialization
	void Start () {
		ScoreData scoreData = new ScoreData();
		//[,] automatisch summieren
		int sum = scoreData.scoreLevelRobot.Cast<int>().Sum();
		// Integer division, so totals from 50 to 54 all give 10.
		int totalSavedRobots = sum / totalNrOfLevels;
		if(totalSavedRobots == 10){
			GetComponent<MeshRenderer>().enabled = true;
		}else{
			GetComponent<MeshRenderer>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
