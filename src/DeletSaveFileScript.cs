using UnityEngine;
public class DeletSaveFileScript : MonoBehaviour {

	public bool deleteSaveFiles;

	// Use this for initialization
	void Start () {
		// When set, wipes all PlayerPrefs, including level scores, dead count and intro flag.
		if (deleteSaveFiles) {
			PlayerPrefs.DeleteAll ();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
