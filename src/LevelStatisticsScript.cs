/*
 * Tracks each robot's outcome in the current level and decides when the level is over. updateRobot
 * records a robot's first reported status, colours its marker and flashes a lamp. Once
 * numberOfRobots robots are accounted for, it raises the central screen, enables the leave
 * collider and saves the result through LevelScoreScript and LevelScoreObject. It then colours the
 * result icons and sets the final lamp, while OnLevelWasLoaded and Start clear this state for the
 * next level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/**
 * Contains also the strategy to find out weather a level was successfull or not
 * */
public class LevelStatisticsScript : MonoBehaviour
{
	/**
	 * IMPORTANT!!!!
	 * Variable so no input is possible while crashing 
	 * */
	public static bool GAME_OVER = false;
	[Header("Important! Individuel RobotScore")]
	//Alice: 0;Bob: 1;Clarc: 2;Dennis: 3;Ernest:4
	private int aliceSurvived = 0;
	private int bobSurvived = 0;
	private int clarcSurvived = 0;
	private int ernestSurvived = 0;
	private int dennisSurvived = 0;
	private int survivedRobots = 0;
	private bool noRobotSaved = false;
	/// <summary>
	/// Counts robots whose first status has been reported; it is compared against numberOfRobots to
	/// end the level.
	/// </summary>
	private int robotsTakenCareOf=0;
    private float secondsToWaitTillScore = 2f;

	void OnLevelWasLoaded(int level){
		survivedRobots = 0;
		aliceSurvived = bobSurvived = clarcSurvived = dennisSurvived = ernestSurvived = 0;
		robotsTakenCareOf = 0;
		noRobotSaved = false;
		neutralLamp.SetActive (true);
		successLamp.SetActive (false);
		failureLamp.SetActive (false);
		// A robot count left at 0 falls back to five.
		if (numberOfRobots == 0) {
			numberOfRobots = 5;
		}
		resetMenuPanel ();
	}


	public MeshRenderer[] spriteRobots;
	public RawImage[] resultRobots;
	public GameObject[] stars;
	public GameObject neutralLamp, successLamp, failureLamp;
	public int numberOfRobots;
	//Alice: 0;Bob: 1;Clarc: 2;Dennis: 3;Ernest:4
	//Status: 0 pending; 1 dead; 2 saved
	public int[] scoreRobots;


	// Use this for initialization
	void Start ()
	{
        resetMenuPanel();
        
    }
	
	private void resetMenuPanel(){
			
			// Expects spriteRobots to have at least as many entries as scoreRobots.
			for(int i = 0; i < scoreRobots.Length;i++){
				scoreRobots[i] = 0;
				MeshRenderer renderer = spriteRobots[i].GetComponent<MeshRenderer>();
				if (renderer!=null){
				renderer.material.color = Color.white;
			    }
				coloringSiluette(i, scoreRobots[i]);
			}
			for(int i = 0; i < stars.Length;i++){
			if(stars != null){
				}
			}
		}
	public void updateRobot(string name, int status){
		// The per-name fields take the latest status for that robot, even a repeated one, while
		// scoreRobots keeps only the first.
		int nameIndex = 10;
		Debug.Log ("DEAD ROBOT "+name+" STATUS "+status);
		//set robot to specific person
		switch (name) {
		case "Alice(Clone)":
			nameIndex = 0;
			aliceSurvived = status;
			break;
		case "Bob(Clone)":
			nameIndex = 1;
			bobSurvived = status;
			break;
		case "Clark(Clone)":
			nameIndex = 2;
			clarcSurvived = status;
			break;
		case "Dennis(Clone)":
			nameIndex = 3;
			dennisSurvived = status;
			break;
		case "Ernest(Clone)":
			nameIndex = 4;
			ernestSurvived = status;
			break;

		}

		// Only a robot's first report counts, as in the check below.
		if (status == 2 && scoreRobots [nameIndex] == 0) {
			survivedRobots++;
			Debug.Log (survivedRobots+ " survivedRobots");
		} 

		// Status 0 marks a robot not yet reported, so reporting it again changes neither the count
		// nor the colour.
		if (scoreRobots [nameIndex] == 0) {
			scoreRobots [nameIndex] = status;
			coloringSiluette (nameIndex, status);
			robotsTakenCareOf++;
			//flash lamp
			StartCoroutine(flashLamp(status==2));
		}

		// With numberOfRobots 5, the fifth distinct report reaches this branch.
		if (robotsTakenCareOf >= numberOfRobots) {
			//launch menu when all roboters are at their end
			//all robots are running - time to close level
			Debug.Log ("Zero Robots left!");
			//Dobbelte Blins schließen verhidern
			if (!MainCapsuleScript.BLINS_ARE_CLOSING) {
				// Skipped while MainCapsuleScript reports the blinds already closing, so the
				// screen is not triggered twice; the saving below still happens.
				GameObject blindGameObject = GameObject.Find ("Zentrale_Bildschirm");
				Animator blindAnimator = blindGameObject.GetComponent<Animator> ();
				// GAME_OVER is static, and nothing in this class sets it back to false.
				GAME_OVER = true;
				blindAnimator.SetBool ("BildschirmHoch", true);
				blindAnimator.SetBool ("BildschirmRunter", false);

				//activate collision
				GameObject leaveCollisionCylinder = GameObject.Find ("LeaveCollisionObject");
				BoxCollider leaveCollider = leaveCollisionCylinder.GetComponent<BoxCollider> ();
				leaveCollider.enabled = true;

			}
			//speichert ergebnis!
			LevelScoreScript levelScore = GameObject.Find ("ScoreObject").GetComponent<LevelScoreScript> ();
			// Saves twice: to PlayerPrefs via LevelScoreScript and to the binary save file keyed
			// by the active scene's name.
			levelScore.setScore (survivedRobots);
			levelScore.setRobotStatus (aliceSurvived, bobSurvived, clarcSurvived, dennisSurvived, ernestSurvived);
			new LevelScoreObject (SceneManager.GetActiveScene ().name, scoreRobots).saveScoreData ();
			coloringUISilluettes ();
			//lamp changes depending if level could be succeeded or not
			if (survivedRobots > 0) {
				// One saved robot is enough for the success lamp.
				StartCoroutine(setLamp(true));
			} else {
				StartCoroutine(setLamp(false));
			}
		}
	}
	/// <summary>
	/// Shows the green or red lamp for one second, then returns to the neutral lamp.
	/// </summary>
	public IEnumerator flashLamp(bool success){
		neutralLamp.SetActive (false);
		successLamp.SetActive (success);
		failureLamp.SetActive (!success);
		yield return new WaitForSeconds (1f);
		neutralLamp.SetActive (true);
			successLamp.SetActive (false);
			failureLamp.SetActive (false);
	}
	/// <summary>
	/// Unlike flashLamp, the chosen lamp stays on after the one-second delay.
	/// </summary>
	public IEnumerator setLamp(bool success){
		yield return new WaitForSeconds (1f);
			neutralLamp.SetActive (false);
			successLamp.SetActive (success);
			failureLamp.SetActive (!success);
	}

	private IEnumerator waitSecondsTillScoreScreen(){
		yield return new WaitForSeconds(secondsToWaitTillScore);
	}
	/// <summary>
	/// Indices above 4 and statuses other than 0, 1 or 2 leave the colour unchanged.
	/// </summary>
	public void coloringSiluette(int number, int status){
		
		if (number <= 4) {
			switch (status) {
			case 0:
				spriteRobots [number].material.color = Color.white;
				break;
			case 1:
				spriteRobots [number].material.color = Color.red;
				break;
			case 2:
				spriteRobots [number].material.color = Color.green;
				break;
			}
		}
	}
	/// <summary>
	/// Pending robots keep their icon colour; dead ones turn red and saved ones green.
	/// </summary>
	private void coloringUISilluettes(){
		float savedRobots = 0;
		for (int i = 0; i < resultRobots.Length; i++) {
			//status: 0 pending; 1 dead; 2 saved
			int status = scoreRobots [i];
			switch (status) {
			case 0:
				break;
			case 1:
				resultRobots [i].color = Color.red;
				break;
			case 2:
				resultRobots [i].color = Color.green;
				savedRobots++;

				break;
			}
		}
	}
	//actives or inactives robot object
	public void setRobotIconActive(bool value, int index){
		spriteRobots [index].GetComponent<Renderer> ().enabled = value;
	}
	public void setNumberOfRobots(int number){
		numberOfRobots = number;
	}

	/**
	 * Sets all collider with the Interaction-Tag to a value
	 * */
	public void setAllInteractivity(bool value){

		// Enables or disables the Collider on every object tagged Interaction; objects without one
		// are skipped.
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Interaction");
		for (int i = 0; i < gameObjects.Length; i++) {
			Debug.Log ("Trying to set collider "+i+" to "+value);
			Collider collider = gameObjects[i].GetComponent<Collider>();
			if (collider != null) {
				collider.enabled = value;  
			}
		}

	}
}
