/*
 * After each scene load except build index 0, shows a countdown on counterUI once per second. With
 * startCount 5 it shows 5, 4, 3, 2, 1 and GO, then clears the text, sets counterFinished, restores
 * timeScale to 1 and stops repeating.
 */
using UnityEngine;
using System;
public class WaitTillLevelStarts : MonoBehaviour {

	public bool counterFinished = false;
	public int startCount = 5;
	private int currentCount = 0;
	public TextMesh counterUI;

	void OnLevelWasLoaded (int level){
		if (level != 0) {
			counterFinished = false;
			currentCount = startCount;
			CountSeconds ();
			InvokeRepeating ("CountSeconds", 1.0F, 1.0F);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
		
	void CountSeconds(){
		if (currentCount > -2) {
			Debug.Log ("COUNT SECONDS");
			if (currentCount == -1 ) {
				counterFinished = true;
				Time.timeScale = 1.0f;
				counterUI.text = String.Empty;
				CancelInvoke ("CountSeconds");
			} else if (currentCount == 0) {
				counterUI.text = "GO";
			} else  {
				counterUI.text = String.Empty + currentCount;
			}
				currentCount -= 1;
		}
	}

	public void StartLevel(){
		counterFinished = true;
	}
		

}
