using UnityEngine;

/// <summary>
/// Opens a gate when the central robot total reaches robotsNeededForAcces, and then colours the
/// gate robots by their stored result for this level.
/// </summary>
public class StatisticUeberTor : MonoBehaviour {
	private int ernestStatus, dennisStatus, clarcStatus, bobStatus, aliceStatus;
	private int[] stati;
	public Material[] greenMaterials, redMaterials;
	public Renderer[] robotRenderers;
	[Header("Tor index")]
	public int farbrikIndex = 1;
	public int levelIndex = 1;
	/**
	 * How many robots of zentrale are needed to open the gate
	 * */
	public int robotsNeededForAcces;
	public GameObject visualAccess;
	/**
	 * How many robots of zentrale are needed to open each row
	 * */
	public int[] levelUnlocks = {0,4,6,9,12,15,18,22};
	/**
	 * Gate components that have to be activated
	 * */
	public TextMesh neededRobotsText;
	public Collider gateCollider;
	public GameObject doorLight;

	// Use this for initialization
	void Start () {
		int totalRobots = getTotalRobots ();
		if (robotsNeededForAcces <= totalRobots) {
			doorLight.SetActive (true);
			gateCollider.enabled = true;
			neededRobotsText.gameObject.SetActive (false);
			if (visualAccess != null) {
				visualAccess.SetActive (false);
			}
			for (int i = 0; i < robotRenderers.Length; i++) {
				robotRenderers [i].enabled = true;
			}

			// Statuses are 0 unplayed, 1 dead, 2 saved. Unplayed robots keep their default
			// material.
			stati = new int [5];
			stati[0] = aliceStatus = PlayerPrefs.GetInt (farbrikIndex + "_" + levelIndex + "AliceStatus");
			stati[1] = bobStatus = PlayerPrefs.GetInt (farbrikIndex + "_" + levelIndex + "BobStatus");
			stati[2] = clarcStatus = PlayerPrefs.GetInt (farbrikIndex + "_" + levelIndex + "ClarcStatus");
			stati[3] = dennisStatus = PlayerPrefs.GetInt (farbrikIndex + "_" + levelIndex + "DennisStatus");
			stati[4] = ernestStatus = PlayerPrefs.GetInt (farbrikIndex + "_" + levelIndex + "ErnestStatus");
			//robotfarben je nach ergebnis auf Tor
			for (int i = 0; i < robotRenderers.Length; i++) {
				if(stati[i]==1){
					robotRenderers [i].material = redMaterials [i];
				}else if(stati[i]==2){
					robotRenderers [i].material = greenMaterials [i];
				}
			}
		
	
		} else {
			doorLight.SetActive (false);
			gateCollider.enabled = false;
			//init Robots
			for (int i = 0; i < robotRenderers.Length; i++) {
				robotRenderers [i].enabled = false;

			}
			neededRobotsText.gameObject.SetActive (true);
			if (visualAccess != null) {
				visualAccess.SetActive (true);
			}
			// Shows how many robots are still missing. Example: 12 needed and 9 saved shows 3.
			neededRobotsText.text = string.Empty + (robotsNeededForAcces-totalRobots);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/**
	 * Method to get robots of zentrale
	 * */
	public int getTotalRobots(){
		// Counts buildings 1 to 3 and levels 0 to 8, a wider range than DisplayInZentrale uses
		// with its defaults, so the two totals can differ.
		int totalRobots = 0;
		for (int i = 1; i < 4; i++) {
		//count untill last finished level
			for (int j = 0; j < 9; j++) {
				//check wheather level is played or not
				if (PlayerPrefs.HasKey (i + "_" + j)) {
					//count up total score
					for (int k = 0; k < PlayerPrefs.GetInt (i + "_" + j); k++) {
						totalRobots++;
					}
				}
			}
		}
		return totalRobots;
	}
}
