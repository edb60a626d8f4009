using UnityEngine;

/// <summary>
/// Keeps the reference to the scene's viewer, the object tagged "MainCamera".
/// </summary>
public class ShowroomNavigator : MonoBehaviour {

	public GameObject viewer;

	public void updateViewerReference(){
		viewer = GameObject.FindGameObjectWithTag("MainCamera");
	}
}
