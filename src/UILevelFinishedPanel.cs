/*
 * On a configured key press, unfreezes time and either reloads the current scene after a loss or,
 * after a win, removes the music object and loads the next scene.
 */
using UnityEngine;

public class UILevelFinishedPanel : MonoBehaviour {

	public KeyCode key;
	public bool losePanel = false;
	public bool isLastLevel = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(key)) {
			// Time scale carries across scene loads, so it is reset before any scene is loaded.
			Time.timeScale = 1;
			if(losePanel){
				Application.LoadLevel(Application.loadedLevel);
			}else{
				ConsecutiveLevelMusicScript consecutiveLevelMusic = GameObject.Find("Music").GetComponent<ConsecutiveLevelMusicScript>();
				if(consecutiveLevelMusic != null)
					consecutiveLevelMusic.DestroyThis();

				if(isLastLevel){
					Application.LoadLevel("UrkundenScene");
				}else{
					Application.LoadLevel("0_Lobby");
				}
			}
		}
	}
}
