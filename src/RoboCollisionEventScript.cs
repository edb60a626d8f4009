using UnityEngine;

public class RoboCollisionEventScript : MonoBehaviour {

  public GameObject explosion;
  public GameObject aschehaufen;
  public GameObject crane;
  public string robotName = string.Empty;
  private FinishScript finishScript;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Trap and TrapAbyss both destroy the robot; only Trap leaves an ash heap behind.
	/// </summary>
	void OnTriggerEnter (Collider trigger) {
    string triggerTag = trigger.gameObject.tag;

    /*Kills the Robot by falling into a hole*/
    if (triggerTag.Equals ("Trap")
    ||  triggerTag.Equals ("TrapAbyss"))
    {
      if (explosion != null) {
        
        GameObject tempExplosion = (GameObject)Instantiate (explosion, transform.position, Quaternion.identity);

        if (tempExplosion.GetComponent<SoundScript> () != null) {
          SoundScript explosionSound = tempExplosion.GetComponent<SoundScript> ();
          // 30 is passed through to SoundScript.playRandomSoundWithRareLast.
          explosionSound.playRandomSoundWithRareLast (30);
        }

        // The explosion object removes itself after one second so effects do not pile up.
        Destroy (tempExplosion, 1f);
      }

      switch (trigger.gameObject.tag) {
        case "TrapAbyss":
          break;
        default:
          // The heap is placed 0.5 below the robot and gets the prefab's own rotation.
          Instantiate(aschehaufen, new Vector3(transform.position.x, transform.position.y-0.5f, transform.position.z),
          Quaternion.Euler(new Vector3(aschehaufen.transform.eulerAngles.x, aschehaufen.transform.eulerAngles.y, aschehaufen.transform.eulerAngles.z)));
          break;
      }

      // Only these five prefab clone names are reported as dead; any other robot is destroyed
      // without updating the finish count.
      if(transform.parent.gameObject.name == "Alice(Clone)" ||
          transform.parent.gameObject.name == "Bob(Clone)" ||
          transform.parent.gameObject.name == "Ernest(Clone)" ||
          transform.parent.gameObject.name == "Clark(Clone)" ||
          transform.parent.gameObject.name == "Dennis(Clone)") {
        GameObject toFindFinish = GameObject.Find("Finish");
        finishScript = toFindFinish.GetComponent<FinishScript>();
        finishScript.IncreaseDead(transform.parent.gameObject.name);
      }

      // The parent is destroyed because this script sits on a child of the robot root.
      Destroy (transform.parent.gameObject);
    }

    /* Kills the Robot at a wall (wincondition)*/
    else if (triggerTag == "Finish") {
      
      //Retrieve a Crane, that will pull the Robot into the house
      GameObject tempCrane = (GameObject)Instantiate(crane,transform.position,transform.rotation);

      //Activate right model mesh
      GoalCrane goalCrane = tempCrane.GetComponent<GoalCrane>();
      goalCrane.chooseRobot (robotName);
      
      //destroy robo
      Destroy(transform.parent.gameObject);

      Debug.Log("Will try to play Sound.");
      if (tempCrane.GetComponent<SoundScript>() != null) {
        SoundScript soundScript = tempCrane.GetComponent<SoundScript>();
        soundScript.playRandomSound();
      }
      Destroy(tempCrane, 1f);

      //Increase Score of Robot. Defined by the name of the robot.
      finishScript = GameObject.Find("Finish").GetComponent<FinishScript>();
      // This still reads the parent's name after Destroy, which works because Unity only removes
      // the object at the end of the frame.
      finishScript.IncreaseScore(transform.parent.gameObject.name);

    }
	}

	// Update is called once per frame
	void Update () {
	
	}
}
