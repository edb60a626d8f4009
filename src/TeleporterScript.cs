/*
 * Moves an object with a Rigidbody to targetTransform, making it kinematic during the move and
 * clearing its velocity. An object without a Rigidbody is only logged.
 */
using UnityEngine;

public class TeleporterScript : MonoBehaviour {

	public Transform targetTransform;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Teleport(GameObject caller){

		if (caller.GetComponent<Rigidbody> () != null) {

			Rigidbody rigidbody = caller.GetComponent<Rigidbody> ();

			rigidbody.isKinematic = true;

			caller.transform.position = targetTransform.position;
			rigidbody.velocity = new Vector3(0,0,0);

			rigidbody.isKinematic = false;


		} else {
			Debug.Log ("Has no rigidbody!");
		}

	}

}
