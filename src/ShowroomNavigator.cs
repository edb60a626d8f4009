using UnityEngine;

/// <summary>
/// Keeps the reference to the scene's viewer, the object tagged "MainCamera"; its object lives on
/// through scene loads, so a SceneLoader beside it finishes its loading.
/// </summary>
public class ShowroomNavigator : MonoBehaviour {

	public GameObject viewer;

	void Awake(){
		DontDestroyOnLoad(gameObject);
	}

	public void updateViewerReference(){
		viewer = GameObject.FindGameObjectWithTag("MainCamera");
	}
}
