using UnityEngine;

/// <summary>
/// Flips a robot's direction by 90 degrees, clockwise when newRotation is 'C' and anticlockwise
/// when it is 'A', and shows the matching cog.
/// </summary>
public class DirectionRotatorScript : MonoBehaviour {

  private char newDirection;
  public char newRotation = 'C';
  private GameObject clockwiseCog;
  private GameObject anticlockwiseCog;

	// Use this for initialization
	void Start () {

    clockwiseCog     = transform.FindChild ("Clockwise").gameObject;
    anticlockwiseCog = transform.FindChild ("Anticlockwise")?.gameObject;
	}

  public void ButtonAction() {
    // Any value other than 'C' or 'A' is left unchanged, so the button does nothing for it.
    if (newRotation == 'C') { newRotation = 'A'; } else if (newRotation == 'A') { newRotation = 'C'; }
  }
 
  public char GetNewDirection(){

    return newDirection;
  }
  /// <summary>
  /// For a direction other than R, D, L or U, or a rotation other than 'C' or 'A', newDirection
  /// keeps its previous value.
  /// </summary>
  public void SetNewDirection(char curDirection) {

    //calculates the newDirection according to the current Direction and the rotation of the Artefact
    if (newRotation == 'C') { 
      switch (curDirection)
      {
        case 'R':
          newDirection = 'D';
          break;
        case 'D':
          newDirection = 'L';
          break;
        case 'L':
          newDirection = 'U';
          break;
        case 'U':
          newDirection = 'R';
          break;
      }
    } else if(newRotation == 'A'){
      switch (curDirection)
      {
        case 'R':
          newDirection = 'U';
          break;
        case 'D':
          newDirection = 'R';
          break;
        case 'L':
          newDirection = 'D';
          break;
        case 'U':
          newDirection = 'L';
          break;
      }
    }
  }

  //Enables the according cog wheel
  void Update() {
    // Every value except 'C' shows the anticlockwise cog, even though SetNewDirection only turns
    // for 'A'.
    if (newRotation == 'C') {
      clockwiseCog.SetActive(true);
      if (anticlockwiseCog != null) anticlockwiseCog.SetActive(false);
    } else {
        //if there is no anticlockwise cog, the game will crash. Instead it won't do anything (no cog will spin)
        if(anticlockwiseCog != null){
         anticlockwiseCog.SetActive(true); 
        }
     clockwiseCog.SetActive(false);
    }
  }
}
