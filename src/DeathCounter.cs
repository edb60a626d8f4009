/*
 * Each frame hides the renderers under every sign, then shows only the sign whose index equals
 * FinishScript's dead-robot count, with FinishScript taken from the object named Finish.
 */
using UnityEngine;

public class DeathCounter : MonoBehaviour {
	public GameObject[] signs;
	private FinishScript finishScript;

	// Use this for initialization
	void Start () {
		finishScript = GameObject.Find ("Finish").GetComponent<FinishScript>();
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < signs.Length; i++) {
			setRendererVisible (signs [i], false);
		}
		setRendererVisible(signs [finishScript.getDead()], true );
	}
	private void setRendererVisible(GameObject parent, bool value){
		foreach(Renderer ren in parent.GetComponentsInChildren<Renderer>()){
			ren.enabled = value;
		}
	}
}
