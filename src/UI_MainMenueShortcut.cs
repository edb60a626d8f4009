/*
 * Shows the leave-game object for as long as the quit key is held, re-activating it every frame.
 */
using UnityEngine;
using System.Collections;

public class UI_MainMenueShortcut : MonoBehaviour {

	public KeyCode quitGameKey;
	public GameObject leaveGameObject;
	public float secondsToHide = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKey (quitGameKey)) {
			Debug.Log ("SET AKTIVE");
			leaveGameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// When run as a coroutine, hides this object after secondsToHide seconds.
	/// </summary>
	IEnumerator turnInformationOffAfterSeconds () {
		yield return new WaitForSeconds(secondsToHide);
		gameObject.SetActive(false);
		Debug.Log ("Hide shortcuts");
	}
}
