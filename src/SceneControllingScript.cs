using UnityEngine;
using UnityEngine.VR;
using UnityEngine.SceneManagement;

public class SceneControllingScript : MonoBehaviour {
	/**
	 * ESCAPE and ENTER-Controll will be held centrally
	 */
	public KeyCode PauseResume, Restart;
	public KeyCode QuitGame = KeyCode.Escape;
	public GameObject leaveGameObject;
	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {
		/**
		 * Pause the game
		 * */
		if (Input.GetKeyDown(PauseResume) ){
			// Toggles pause, which also undoes the time stop set by the quit dialog or data sheet.
			if (Time.timeScale == 0) {
				Time.timeScale = 1.0f;
			} else {
				Time.timeScale = 0.0f;
			}

		}
	
		/**
		 * Restarts the game
		 * */
		if (Input.GetKeyDown(Restart) ){
			// timeScale persists across scene loads, so normal speed is restored before restarting.
			Time.timeScale = 1.0f;
			Application.LoadLevel (Application.loadedLevel);
		}
		// Opens the leave dialog and freezes time; resuming is left to that dialog.
		if (Input.GetKeyDown(QuitGame)) {
			leaveGameObject.SetActive (true);
			Time.timeScale = 0;

		}
	}
}
