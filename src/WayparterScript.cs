/*
 * Returns the direction character stored for a robot name; only the exact names Alice, Bob, Clark,
 * Dennis and Ernest match, and any other name gets 'R'.
 */
using UnityEngine;
public class WayparterScript : MonoBehaviour {

	public char aliceDirection = 'R';
	public char bobDirection = 'D';
	public char clarkDirection = 'L';
	public char dennisDirection = 'U';
	public char ernestDirection = 'R';

    public char GetNewDirection(string name){

		switch (name) {
		case "Alice":
			return aliceDirection;
		case "Bob":
			return bobDirection;
		case "Clark":
			return clarkDirection;
		case "Dennis":
			return dennisDirection;
		case "Ernest":
			return ernestDirection;
		default:
			return 'R';
		}


	}
}
