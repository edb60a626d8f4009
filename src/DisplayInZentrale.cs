/*
 * Rebuilds the central display's texts from saved progress whenever updateScoreText runs. It sums
 * the best per-level robot counts stored in PlayerPrefs, walks the unlock thresholds with that
 * total, activates the matching unlocked objects and picks a job description. After the first
 * call, which Start makes with zero, it compares the result with the total saved by the previous
 * call and tells bildschirmMitteScript what changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayInZentrale : MonoBehaviour {


	/// <summary>
	/// Each text pair holds English at index 0 and German at index 1, picked by
	/// LocalizationScript.LANGUAGE.
	/// </summary>
	private string[]outOfOrder = {" Robots\nout of Order"," Roboter\naußer Betrieb"};
	private string[]toUnlockNextItem = {" to unlock\nthe next item."," mehr für\nnächste Prämie"};
	private string[]toUnlockNextArea = {" to unlock\nnext area."," mehr für\nnächsten Bereich"};
	private string[]allUnlocked = {"All areas &\nitems unlocked!", "Alles\nfreigeschaltet"};
	private string[]savedRobots = {" saved Robots"," Roboter\ngerettet"};

	[Header("Text Meshes")]
	public TextMesh savedRobotsText;
	public TextMesh nextLevelText;
	public TextMesh statusText;

	[Header("Darstellung")]
	public GameObject robotLamp;

	[Header ("Max Level Index")]
	public int maxLobbyIndex = 2;
	public int maxLevelIndex = 9;

	/// <summary>
	/// Suppresses change notifications on the first updateScoreText call, when there is no earlier
	/// total to compare with.
	/// </summary>
	private bool firstStart = true;

	[Header ("Display Arrays")]
	public string[] jobs;
	public string[] jobsDE;
	public int[] levelUnlocks;
	public GameObject[] unlockedThings;
	private int totalSavedRobots;
	private int oldLevelUnlocked;
	private int levelUnlocked;
	public BildschirmMitteScript bildschirmMitteScript;

	void Start () {
		for (int i = 0; i < unlockedThings.Length; i++) {
			unlockedThings[i].SetActive(false);
		}
		updateScoreText (0);
	}

	private static int ALL_LEVELS_UNLOCKED = 99999;

	/// <summary>
	/// Total of the last unlock: reaching exactly this number counts one more unlocked item and
	/// shows the all-unlocked text.
	/// </summary>
	private static int ROBOTS_TO_REACH_LAST_LEVEL = 36;

	public void updateScoreText(int currentSavedRobots){
		int oldTotalSavedRobots = PlayerPrefs.GetInt ("totalSavedRobots");
		//calculate total number of saved robots
		totalSavedRobots = 0;
		//count saved robots on all lobbystages
		for (int i = 1; i < maxLobbyIndex; i++) {
			//count untill last finished level
			for (int j = 0; j < maxLevelIndex; j++) {
				//check wheather level is played or not
				if (PlayerPrefs.HasKey (i + "_" + j)) {
					//count up total score
					for (int k = 0; k < PlayerPrefs.GetInt (i + "_" + j); k++) {
						// Adds one per unit of the stored value, so a level holding 3 adds 3; zero
						// or negative values add nothing.
						totalSavedRobots++;
					}
				}
			}
		}

		PlayerPrefs.SetInt ("totalSavedRobots", totalSavedRobots);
		Debug.Log ("PlayerPrefs.GetInt (totalSavedRobots) " + PlayerPrefs.GetInt ("totalSavedRobots")+"oldTotalSavedRobots "+oldTotalSavedRobots);

		savedRobotsText.text = totalSavedRobots + savedRobots [LocalizationScript.LANGUAGE];

		int nextLevelHasRobots = 0;
		int indexToRead = -1;

		Debug.Log ("levelUnlocked for" + levelUnlocked);
		for (int i = 0; i < levelUnlocks.Length; i++) {
			// Trace with levelUnlocks {0,4,6} and 5 robots: entries 0 and 4 are passed (index 0
			// raises indexToRead to 0), and entry 6 breaks with levelUnlocked 1 and 1 robot still
			// needed. If no entry exceeds the total, levelUnlocked ends at the last index and
			// nextLevelHasRobots stays ALL_LEVELS_UNLOCKED.
			levelUnlocked = i -1;
			if (levelUnlocks [i] > totalSavedRobots) {
				nextLevelHasRobots = levelUnlocks [i] - totalSavedRobots;
				if (i == 0) {
					nextLevelHasRobots = 0;
				}
				Debug.Log ("levelUnlocked in "+levelUnlocked);
				break;
			} else {
				nextLevelHasRobots = ALL_LEVELS_UNLOCKED;
			}
			// Only even indices advance the job description, so one description covers two
			// thresholds.
			if(i%2==0){
				indexToRead ++;
			}
		}
		//falls max Level erreicht ist
		int maxUlockedItems = levelUnlocked;
		if (totalSavedRobots == ROBOTS_TO_REACH_LAST_LEVEL) {
			maxUlockedItems++;
		}
		Debug.Log ("maxUlockedItems "+maxUlockedItems);
		if (maxUlockedItems > 0) {
			for (int i = 0; i < maxUlockedItems; i++) {
				if (unlockedThings [i] != null) {
					unlockedThings [i].SetActive (true);
				}
			}
		}

		//Behandlung des Startlevels 
		if (PlayerPrefs.HasKey (0 + "_" + 1)) {
			indexToRead++;
		}

		if(totalSavedRobots >= ROBOTS_TO_REACH_LAST_LEVEL){
			indexToRead++;
		}

		//Notifications an Bildschirm wenn sich Level oder Robots ändern
		if (!firstStart) {
			// Runs the same threshold walk on the previous total and sets oldLevelUnlocked as a
			// side effect, so it must come before the area check below; a different result means
			// the new total crossed an even-indexed threshold or the 36 mark.
			int previousLevel = getStatiForNextLevels (oldTotalSavedRobots);
			bool statiChanged = false;
			bool robotsHaveChanged = false;
			bool levelUnlockedHasChanged = false;
			//new robot was saved? 
			if (oldTotalSavedRobots < totalSavedRobots) {
				robotsHaveChanged = true;
				Debug.Log ("ROBOTS HAVE CHANGED  OLD " +oldTotalSavedRobots+" NEW "+totalSavedRobots);
			} else {
				Debug.Log ("ROBOTS HAVE NOT CHANGED ");
			}
			//Level unlocked, descriptions changed?
			if (previousLevel != indexToRead) {
				statiChanged = true;
				Debug.Log ("JOB IS CHANGED OLD " +previousLevel+" NEW "+indexToRead);
			} else {
				Debug.Log ("JOB IS NOT CHANGED");
			}
			//area unlocked?
			if (levelUnlocked != oldLevelUnlocked && levelUnlocked != 0) {
				// levelUnlocked 0 means only the first threshold was passed, which is not reported
				// as a new area.
				levelUnlockedHasChanged = true;
				Debug.Log ("LEVEL UNLOCKED  OLD " +oldLevelUnlocked+" NEW "+levelUnlocked);
			} else {
				Debug.Log ("LEVEL NOT UNLOCKED");
			}
		
			// Passes the robots added by this update, this level's survivors and the new total.
			bildschirmMitteScript.levelDoneAndSetScreenStatus(robotsHaveChanged,statiChanged,levelUnlockedHasChanged,totalSavedRobots-oldTotalSavedRobots,currentSavedRobots,totalSavedRobots);


		}
	
		//Fehler wenn jobs noch nicht gesetzt, z.B. im Intro
		if (indexToRead == -1) {
			nextLevelHasRobots = 0;
		}

		if (totalSavedRobots != ROBOTS_TO_REACH_LAST_LEVEL) {
			//text for next item
			if (totalSavedRobots >= 22) {
				// From 22 saved robots on, the remaining count is labelled as the next item
				// instead of the next area.
				nextLevelText.text = nextLevelHasRobots + toUnlockNextItem [LocalizationScript.LANGUAGE];
			}else{
				nextLevelText.text = nextLevelHasRobots + toUnlockNextArea [LocalizationScript.LANGUAGE];
			}
		} else {
			//no more unlocks
			nextLevelText.text = allUnlocked [LocalizationScript.LANGUAGE];
		}
		// The German text needs jobsDE to be at least as long as jobs.
		if (indexToRead < jobs.Length && indexToRead >= 0) {

			if (LocalizationScript.LANGUAGE == (int)LocalizationScript.Language.EN) {
				// Inspector strings may contain a literal backslash-n, which is turned into a real
				// line break here.
				statusText.text = string.Empty + jobs [indexToRead].Replace ("\\n", "\n");
			} else {
				statusText.text = string.Empty + jobsDE [indexToRead].Replace ("\\n", "\n");
			}
		}
		firstStart = false;


		//DEAD COUNTER
		GameObject deadRobotsCounter = GameObject.Find("DeadRobotsCounter");
		TextMesh deadRobotsCounterScript = deadRobotsCounter.GetComponent<TextMesh>();
		if (deadRobotsCounterScript){ 
		deadRobotsCounterScript.text = PlayerPrefs.GetInt("DeadRobots")+outOfOrder[LocalizationScript.LANGUAGE];
		}
	}
	public int getTotalSavedRobots(){
		
		return totalSavedRobots;
	}
	private int getStatiForNextLevels(int savedRobots){

		int indexToRead = -1;

		//Behandlung des Startlevels 
		if (PlayerPrefs.HasKey (0 + "_" + 1)) {
			indexToRead++;
		}

		for (int i = 0; i < levelUnlocks.Length; i++) {
			oldLevelUnlocked = i -1;
			if (levelUnlocks [i] > savedRobots) {
				break;
			}
			if(i%2==0){
				indexToRead ++;
			}
		}
		if(savedRobots >= ROBOTS_TO_REACH_LAST_LEVEL){
			indexToRead++;
		}
		return indexToRead;
	}
	public bool getLevelPlayed(int levelIndex){
		return false;
	}


}
