using UnityEngine;

/// <summary>
/// An object the player opens with its key: the key sets its Animator's "On".
/// </summary>
public class InteractionObjectScript : MonoBehaviour {

	public KeyCode key;
	public int leverColor;

	private Animator anim;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(key)) {
			anim.SetBool("On", true);
		}
	}
}
