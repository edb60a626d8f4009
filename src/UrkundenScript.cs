using UnityEngine;

public class UrkundenScript : MonoBehaviour {

	TextMesh text;
	/// <summary>
	/// Index 0 is English, 1 is German, chosen by LocalizationScript.LANGUAGE.
	/// </summary>
	string[] outOfOrder = {" Robots\nout of Order", " Roboter\naußer Betrieb"};

	// Use this for initialization
	void Start () {
		text = gameObject.GetComponent<TextMesh>();

		// Show nr of destroyed robots on urkunde
		text.text = PlayerPrefs.GetInt("DeadRobots") + outOfOrder[LocalizationScript.LANGUAGE];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
