/*
 * Builds the score board at start: hides all star meshes and the overall award, then per level
 * either hides locked panels or reveals stars and colours robot silhouettes from ScoreData. The
 * award is shown last, based on a total over all robot entries.
 */
using UnityEngine;
using System.Linq;

public class UIPanelScores : MonoBehaviour {

	private ScoreData scoreData;
	public GameObject[] pannels;

	/// <summary>
	/// Counts the finished levels seen so far in the loop; because it starts at 0, level 0 is never
	/// hidden.
	/// </summary>
	private int lastFinishedLevel;

	public int totalNrOfLevels = 5;

	// Use this for initialization
	void Start () {
		scoreData = new ScoreData();
		string[] scorePosition = new string []{"D", "B", "A", "E", "C"};

		for (int i=0; i < totalNrOfLevels; i++) {

			var scoreFlagM = GameObject.Find ("SilberStar_" + i.ToString ()).GetComponent<MeshRenderer> ();
			scoreFlagM.enabled = false;
			
			scoreFlagM = GameObject.Find ("GoldStar_" + i.ToString()).GetComponent<MeshRenderer> ();
			scoreFlagM.enabled = false;
			
			scoreFlagM = GameObject.Find ("BronceStar_" + i.ToString()).GetComponent<MeshRenderer> ();
			scoreFlagM.enabled = false;

			scoreFlagM = GameObject.Find ("Mitarbeiter des Monats").GetComponent<MeshRenderer> ();
			scoreFlagM.enabled = false;

			int level = i;

			if(scoreData.finishedLevel[level] == false){
				// A level stays visible if it directly follows the finished ones: with levels 0
				// and 1 finished the counter is 2, so level 2 stays (2 >= 3 is false) and level 3
				// is hidden.
				if(level >= lastFinishedLevel + 1){
					pannels[level].SetActive(false);
					Debug.Log("DEAKTIVATE LEVEL " + level + " Last finished Level " + lastFinishedLevel);
				}
			}else{
				lastFinishedLevel++;

				// Thresholds stack: 10 shows all three stars, 9 shows silver and bronze, 8 shows
				// bronze only.
				if(scoreData.getScoreLevel(level) == 10){
					scoreFlagM = GameObject.Find ("GoldStar_" + i.ToString()).GetComponent<MeshRenderer> ();
					scoreFlagM.enabled = true;
				}

				if(scoreData.getScoreLevel(level) >= 9){
					scoreFlagM = GameObject.Find ("SilberStar_" + i.ToString()).GetComponent<MeshRenderer> ();
					scoreFlagM.enabled = true;
				}

				if(scoreData.getScoreLevel(level) >= 8){
					scoreFlagM = GameObject.Find ("BronceStar_" + i.ToString()).GetComponent<MeshRenderer> ();
					scoreFlagM.enabled = true;
				}

				int scoreArrayLength = 5;
				
				for(int j = 0; j < scoreArrayLength; j++){
					Debug.Log("Silluette_" + i.ToString() + scorePosition[j]);
					if(scoreData.scoreLevelRobot[level, j] == 1){
						// if player did not win with this robot
						Renderer silluetteRenderer = GameObject.Find("Silluette_" + i.ToString() + scorePosition[j]).GetComponent<Renderer>();
						silluetteRenderer.material.SetColor("_Color", Color.red);
					}else if(scoreData.scoreLevelRobot[level, j] == 2){
						// if player did win with this robot
						Renderer silluetteRenderer = GameObject.Find("Silluette_" + i.ToString() + scorePosition[j]).GetComponent<Renderer>();
						silluetteRenderer.material.SetColor("_Color", Color.green);
					}
				}
			}
		}

		// Integer division: with 5 levels, a robot sum from 50 to 54 gives 10.
		if (scoreData.scoreLevelRobot.Cast<int>().Sum () / totalNrOfLevels == 10) {
			var monatM = GameObject.Find ("Mitarbeiter des Monats").GetComponent<MeshRenderer> ();
			monatM.enabled = true;
		}
	}
}
