using UnityEngine;

/// <summary>
/// A button that a robot steps on turns its artefact the other way.
/// </summary>
public class ButtonScript : MonoBehaviour {

	public DirectionRotatorScript artefact;

	public void ManipulateTarget(){
		artefact.ButtonAction();
	}
}
