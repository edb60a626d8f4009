using UnityEngine;

/// <summary>
/// The player's capsule ("Spielerkapsel"): the level counts as started once its countdown has
/// finished.
/// </summary>
public class MainCapsuleScript : MonoBehaviour {

	public static bool BLINS_ARE_CLOSING = false;
	public bool levelStarted = false;
	private WaitTillLevelStarts waitTillLevelStarts;

	// Use this for initialization
	void Start () {
		waitTillLevelStarts = GetComponent<WaitTillLevelStarts>();
	}

	// Update is called once per frame
	void Update () {
		levelStarted = waitTillLevelStarts.counterFinished;
	}
}
