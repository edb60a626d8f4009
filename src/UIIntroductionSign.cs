using UnityEngine;
using UnityEngine.UI;

public class UIIntroductionSign : MonoBehaviour {
    public KeyCode key;
	// Use this for initialization
	static bool _instance;
	void Start () {

		// The key keeps its misspelling; changing it would show the intro again to existing
		// players.
		int introVisible = PlayerPrefs.GetInt ("indroductionIsShown");
		if(introVisible==0){
			gameObject.SetActive (true);
		}
		else{
			gameObject.SetActive (false);
		}
	}

    // Update is called once per frame
    void Update () {
		if (Input.GetKeyDown (key)) {
			gameObject.SetActive (false);
			PlayerPrefs.SetInt ("indroductionIsShown", 1);
		}
	}
}
