using UnityEngine;

public class DeleteScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void onClickDelete()
    {
        // Clears every key, including played-announcement flags and the saved robot count.
        PlayerPrefs.DeleteAll();
        Debug.Log("Delete save file");
    }
}
