/*
 * Spawns the level's robots once, on the first frame after the player capsule reports
 * levelStarted. It writes startDirection into each Roboter object's movement script, so every copy
 * inherits it, and sets the child counter to the robot count. Robot i comes from Roboter[i], is
 * placed behind the spawn point by the running sum of spawnDelays, and is moved to layer 8.
 */
using UnityEngine;

public class SpawningScript : MonoBehaviour {

	public GameObject[] Roboter;
	private Vector3 spawnPoint;
	RobotmovementScript script;
	public bool spawnRelative;
	public char startDirection;
	public float[] spawnDelays;
	public MainCapsuleScript capsuleScript;
	private bool waitToSpawn = true;

	void Start () {
    capsuleScript = GameObject.Find("Spielerkapsel").GetComponent<MainCapsuleScript>();
  }
   
	void Update () {
		// Polled every frame. Clearing waitToSpawn keeps the spawn to a single run.
		if(waitToSpawn && capsuleScript.levelStarted){
				spawnRobots();
				waitToSpawn = false;
		}
  }

  void spawnRobots(){ 
		spawnPoint = new Vector3 (transform.position.x,	transform.position.y + 0.7f, transform.position.z);

    
    
    /* set startdirection on all robot instances*/
    foreach (GameObject robo  in Roboter) {
      script = robo.transform.FindChild("Robotmovement").GetComponent<RobotmovementScript>();
      Debug.Log(robo);
      Debug.Log(script);
      script.direction = startDirection;
    }

    /*Setup Counter for robots*/
    RobocounterScript robocounter = GetComponentInChildren<RobocounterScript>();
    // count is set before setUp because setUp shows signs[count]. The counter's signs array
    // therefore needs Roboter.Length + 1 entries.
    robocounter.count = Roboter.Length;
    robocounter.setUp();
    
    /*sum of delaytimes for subsequenter Robots*/
    float sumDelay = 0f;
    for (int i = 0; i < spawnDelays.Length; i++) {
      // Offsets are world units opposite to the travel direction, so later robots queue behind the
      // first. Example: delays 0, 1, 1.5 with 'U' give z offsets 0, 1, 2.5, while U robots move
      // toward -z.
      sumDelay += spawnDelays[i];
      /*regard startdirection*/
			Vector3 spawnPointPlacing;
			switch (startDirection) {
			case 'U':
        spawnPointPlacing = new Vector3 (spawnPoint.x, spawnPoint.y, spawnPoint.z + sumDelay);
				break;
			case 'D':
        spawnPointPlacing = new Vector3 (spawnPoint.x, spawnPoint.y, spawnPoint.z - sumDelay);
				break;
			case 'L':
        spawnPointPlacing = new Vector3 (spawnPoint.x - sumDelay, spawnPoint.y, spawnPoint.z);
        break;
			case 'R':
        spawnPointPlacing = new Vector3 (spawnPoint.x + sumDelay, spawnPoint.y, spawnPoint.z);
				break;
			default:
        spawnPointPlacing = new Vector3 (spawnPoint.x + sumDelay, spawnPoint.y, spawnPoint.z);
				break;
			}

      /*Take one of the pregiven robots*/
      GameObject Robo = Roboter[i];
			GameObject newRobo = (GameObject)Instantiate (Robo, spawnPointPlacing, Quaternion.identity);
			if(spawnRelative) {
				newRobo.transform.SetParent (transform.parent);
			}

			// Robot will be moved to layer 8 so the dust effect will only play after the sheep has entered the playing area
			newRobo.transform.FindChild ("Robotmovement").GetComponent<RobotmovementScript> ().changeLayer (newRobo.transform, 8);
    }
	}
}
