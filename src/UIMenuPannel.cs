/*
 * Loads a configured scene when its key is pressed while the Animator's On flag is set, and clears
 * that flag when any key other than the interaction key is held.
 */
using UnityEngine;

public class UIMenuPannel : MonoBehaviour {

	public string levelString;
	public KeyCode key;

	private Animator anim;
	private InteractionObjectScript interaktionObjectScript;

	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		interaktionObjectScript = gameObject.GetComponent<InteractionObjectScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(key) && anim.GetBool ("On")){
			Application.LoadLevel(levelString);	
		}	

		if(!Input.GetKey(interaktionObjectScript.key) && Input.anyKey){
			anim.SetBool ("On", false);
		}
	}
}
