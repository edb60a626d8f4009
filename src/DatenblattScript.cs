using UnityEngine;

public class DatenblattScript : MonoBehaviour {

	public KeyCode key;

	// Use this for initialization
	void Start () {
		// Freezes the level until the key is pressed; the sheet removes itself then.
		Time.timeScale = 0f;
		//jedes level beginnt mit datenblatt
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(key)){
			Time.timeScale=1f;
			Destroy (gameObject);
		}
			
	}
}
