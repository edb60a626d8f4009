/*
 * Watches two held keys on a quit dialog: one quits from the main menu or otherwise removes the
 * music object and loads the menu scene, the other hides the dialog; both unfreeze time.
 */
using UnityEngine;

public class UIQuitgameScript : MonoBehaviour {

	public KeyCode quitGameKey;
	public KeyCode cancelDialog;
	public bool isMainMenue = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey (quitGameKey)) {

			if(isMainMenue){
				Application.Quit();
			}else{
				ConsecutiveLevelMusicScript consecutiveLevelMusic = GameObject.Find("Music").GetComponent<ConsecutiveLevelMusicScript>();
				if(consecutiveLevelMusic != null)
					consecutiveLevelMusic.DestroyThis();

				Application.LoadLevel("Menu");
			}
			Time.timeScale = 1;
			Debug.Log ("END GAME");

		}
		if (Input.GetKey (cancelDialog)) 
		{
			gameObject.SetActive(false);

			Time.timeScale = 1;
		}
	}
}
