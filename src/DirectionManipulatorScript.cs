using UnityEngine;

/// <summary>
/// Sends every robot that enters it into newDirection: R, D, L or U.
/// </summary>
public class DirectionManipulatorScript : MonoBehaviour {

	public char newDirection = 'R';
}
