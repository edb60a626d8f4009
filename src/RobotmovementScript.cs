/*
 * Drives one robot on a grid with four headings stored as the characters R, D, L and U. The script
 * sits on a child object and moves, rotates and constrains the parent. Each physics step, unless
 * an Immobilizer overlaps, FixedUpdate snaps the position to a 0.05 grid, steps it by speed along
 * the heading and turns the model toward it. OnTriggerEnter changes the heading from tiles the
 * robot touches and saves the old one in lastdirection, so RotateRobo can pick the side to turn
 * to.
 */
using UnityEngine;

public class RobotmovementScript : MonoBehaviour {

  /// <summary>
  /// Heading character. SpawningScript overwrites it before instancing. A value other than R, D, L
  /// or U leaves the robot neither moving nor turning.
  /// </summary>
  public char direction = 'R';
  /// <summary>
  /// Distance per FixedUpdate call, not per second.
  /// </summary>
  public float speed = .1f;
  public Rigidbody rigidB;
  public string robotName = string.Empty;
  /// <summary>
  /// Heading before the most recent change. It stays '\0' until the first turn, when RotateRobo
  /// keeps its -15 default, but Start has already aligned the model.
  /// </summary>
  private char lastdirection;
  private SoundScript soundScript;
  private Collider thisCollider;    

  /*
   * Inherit the given direction and look in that direction
   * 
   */ 
  void Start () {

    // Yaw per heading: R 0, D 90, L 180, U 270. RotateRobo snaps to the same values.
    switch(direction){
      case 'R':  
       transform.parent.eulerAngles = new Vector3(0, 0, 0);
       break;
      case 'D':
        transform.parent.eulerAngles = new Vector3(0, 90, 0);
        break;
      case 'L':
        transform.parent.eulerAngles = new Vector3(0, 180, 0);
        break;
      case 'U':
        transform.parent.eulerAngles = new Vector3(0, 270, 0);
        break;
    }

    // Cached for the bounds test in isImmobilized, which runs every physics step.
    thisCollider = GetComponent<Collider>();

	}

  /*
   * Detects, which instance the robot ran into.
   * Sets the direction of the robot accordingly.
   * Also plays sounds when running into certain items.
   * 
   */ 
  void OnTriggerEnter (Collider trigger) {
    string triggerTag = trigger.gameObject.tag;
    // Each case that changes the heading copies direction into lastdirection first. Without that
    // copy, RotateRobo could not tell which way to turn.
    switch(triggerTag){

      //the according Buttonscript causes the Artefact to rotate by 90 degrees
      case "Button":
        GameObject button = trigger.gameObject;
        if (button.GetComponent<SoundScript> () != null) {
          soundScript = button.GetComponent<SoundScript> ();
          // Random.Range with int bounds excludes the maximum, so the index runs from 0 to
          // clips.Length - 1.
          int indexToPlay = UnityEngine.Random.Range (0, soundScript.clips.Length);
          soundScript.playSound (indexToPlay);
        }
        if (button.GetComponent<ButtonScript>() != null) {
          ButtonScript buttonScript = button.GetComponent<ButtonScript>();
          buttonScript.ManipulateTarget();
        }
        break;

      case "DirectionManipulator":
        DirectionManipulatorScript directionMani = trigger.gameObject.GetComponent<DirectionManipulatorScript>();

        //the last direction is needed to rotate the robot model the right way
        lastdirection = direction;
        direction = directionMani.newDirection;
        break;

      case "SwitchDirectionManipulator":
        SwitchDirectionManipulatorScript switchDirectionManipulatorScript = trigger.gameObject.GetComponent<SwitchDirectionManipulatorScript>();
        //the last direction is needed to rotate the robot model the right way
        lastdirection = direction;
        direction = switchDirectionManipulatorScript.newDirection;
        break;

      case "DirectionRotator":
        DirectionRotatorScript directionRotatorScript = trigger.gameObject.GetComponent<DirectionRotatorScript>();
        // SetNewDirection stores its result inside the rotator, so it must run before
        // GetNewDirection. Example: a rotator set to 'C' turns R into D, and one set to 'A' turns
        // R into U. A heading outside the four leaves the rotator's previous result in place.
        directionRotatorScript.SetNewDirection(direction);
        lastdirection = direction;
        direction = directionRotatorScript.GetNewDirection();
        break;

      case "Wayparter":
        WayparterScript wayPartMani = trigger.gameObject.GetComponent<WayparterScript>();
        lastdirection = direction;
        // The new heading depends on which robotName is passed in.
        direction = wayPartMani.GetNewDirection(robotName);
        break;
        
      //This one is used to Count the amount of Robots left in the scene.
      case "Visualizer":
        GameObject visualizer = trigger.gameObject;

        ParticleSystem particleSystem = visualizer.GetComponent<ParticleSystem>();
        particleSystem.Play();

        //SoundScript
        if (visualizer.GetComponent<SoundScript> () != null) {

          soundScript = visualizer.GetComponent<SoundScript> ();
          int indexToPlay = UnityEngine.Random.Range (0, soundScript.clips.Length);

          soundScript.playSound (indexToPlay);
        }

        RobocounterScript robocounter = trigger.gameObject.GetComponent<RobocounterScript>();

			// move the child to the layer 0
			// Layer 8 belongs to the actual spawned robots
			if (this.gameObject.layer == 8) {
				// Layer 8 is the freshly spawned state set by SpawningScript. Moving both the
				// parent and all its children to layer 0 means this happens only once per robot.
				// Each robot lowers the count of robots still out by one, on its first pass.
				robocounter.decrease();
				changeLayer (transform, 0);
				changeLayer (transform.parent, 0);
			}
        break;

      case "Teleporter":
        GameObject teleporter = trigger.gameObject;
        TeleporterScript teleporterScript = trigger.gameObject.GetComponent<TeleporterScript>();
        // The whole robot root is handed over, not this child.
        teleporterScript.Teleport(transform.parent.gameObject);
        //SoundScript
        if (teleporter.GetComponent<SoundScript> () != null) {

          soundScript = teleporter.GetComponent<SoundScript> ();
          int indexToPlay = UnityEngine.Random.Range (0, soundScript.clips.Length);

          soundScript.playSound (indexToPlay);
        }
        break;
    }
	}


  /*
  * Rotates the boxRobo to fit the calculated direction
  * That way, the robotmodel will always face the direction the robot is moving to.
  */

  private void RotateRobo () {
    // Degrees turned per physics step. It is -15 by default and +15 when the new heading is one or
    // two quarter turns ahead in the order R, D, L, U. Example: R to D and R to L turn +15, while
    // R to U turns -15, so quarter turns take the short way.
    float rotateSpeed = -15;
    switch (lastdirection){

      case 'R': //z+ (0°)
        if(direction == 'D' || direction == 'L'){rotateSpeed = 15;}
        break;
      
      case 'D': //x+ (90)
        if(direction == 'L' || direction == 'U'){rotateSpeed = 15;}
        break;
      
      case 'L'://z- (180°)
        if(direction == 'U' || direction == 'R'){rotateSpeed = 15;}
        break;
      
      case 'U': //x- (270°)
        if(direction == 'R' || direction == 'D'){rotateSpeed = 15;}
        break;
    }

    switch (direction){
      
      case 'R':
        // The yaw is truncated to int. Outside a 15 degree window around the target it moves one
        // step, and inside the window it snaps to the target. Example: D to R gives -15, so the
        // yaw goes 90, 75, 60, 45, 30, 15 and then snaps to 0.
        if((int)transform.parent.localEulerAngles.y < -15||
          (int)transform.parent.localEulerAngles.y > 15){
          transform.parent.localEulerAngles = new Vector3(transform.parent.localEulerAngles.x, transform.parent.localEulerAngles.y + rotateSpeed, transform.parent.localEulerAngles.z);
        }
        else {transform.parent.localEulerAngles = new Vector3 (transform.parent.localEulerAngles.x, 0, transform.parent.localEulerAngles.z);}
          
        transform.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        // Position Z is frozen because R and L travel along x. Every rotation axis is frozen so
        // physics cannot spin the body while the yaw is set directly. D and U freeze X instead.
        transform.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX;
        break;
      
      case 'D':
        // The window is 75 to 105 around 90. Example: R to D gives +15, so the yaw goes 0, 15, 30,
        // 45, 60, 75 and then snaps to 90.
        if((int)transform.parent.localEulerAngles.y < 75||
          (int)transform.parent.localEulerAngles.y > 105){
          transform.parent.localEulerAngles = new Vector3(transform.parent.localEulerAngles.x, transform.parent.localEulerAngles.y + rotateSpeed, transform.parent.localEulerAngles.z);
        }
        else {transform.parent.localEulerAngles = new Vector3 (transform.parent.localEulerAngles.x, 90, transform.parent.localEulerAngles.z);}
          
        transform.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        transform.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX;
        break;
      
      
      case 'L':
        if((int)transform.parent.localEulerAngles.y < 165|| 
          (int)transform.parent.localEulerAngles.y > 195){
          transform.parent.localEulerAngles = new Vector3(transform.parent.localEulerAngles.x, transform.parent.localEulerAngles.y + rotateSpeed, transform.parent.localEulerAngles.z);
        }
        else {transform.parent.localEulerAngles = new Vector3 (transform.parent.localEulerAngles.x, 180, transform.parent.localEulerAngles.z);}
          
        transform.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        transform.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX;
        break;

      case 'U':
      if((int)transform.parent.localEulerAngles.y < 255|| 
        (int)transform.parent.localEulerAngles.y > 285){
        transform.parent.localEulerAngles = new Vector3(transform.parent.localEulerAngles.x, transform.parent.localEulerAngles.y + rotateSpeed, transform.parent.localEulerAngles.z);
      }
      else {transform.parent.localEulerAngles = new Vector3 (transform.parent.localEulerAngles.x, 270, transform.parent.localEulerAngles.z);}
        
      transform.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
      transform.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX;
        break;
    } 
    
  }
  /*
  * Moves the robot according to the chosen direction, to the next Coordinates, 
  * if the robot is not immobilized
  * Also calls the RotateRobo-Function
  */
	void FixedUpdate () {
    // isImmobilized also switches rigidB between kinematic and non-kinematic, so it must run every
    // step, even while the robot is free.
    if (!isImmobilized()) {
      //Prevent Speed from being too high.
      if (Mathf.Abs(transform.parent.gameObject.GetComponent<Rigidbody>().velocity.x) > 2f ||
          Mathf.Abs(transform.parent.gameObject.GetComponent<Rigidbody>().velocity.z) > 2f) {
        transform.parent.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, transform.parent.gameObject.GetComponent<Rigidbody>().velocity.y, 0);
      }
      // Rounds to the nearest 0.05. Example: 1.234 times 20 is 24.68, which rounds to 25 and gives
      // 1.25. This pulls the cross axis back onto the track. The travel axis is rounded too, so a
      // speed of 0.025 or less is rounded away each step and the robot does not advance.
      float roundedPosX = Mathf.Round(transform.position.x * 20) / 20;
      float roundedPosZ = Mathf.Round(transform.position.z * 20) / 20;
     
      // L and R move along x, D and U along z, with signs matching the yaw table in Start.
      switch (direction) {
        case 'L':
          transform.parent.position = new Vector3(roundedPosX + speed, transform.position.y, roundedPosZ);
          break;
        case 'R':
          transform.parent.position = new Vector3(roundedPosX - speed, transform.position.y, roundedPosZ);
          break;
        case 'D':
          transform.parent.position = new Vector3(roundedPosX, transform.position.y, roundedPosZ + speed);
          break;
        case 'U':
          transform.parent.position = new Vector3(roundedPosX, transform.position.y, roundedPosZ - speed);
          break;
      }

      RotateRobo();
    }
	}

    /// <summary>
    /// Sets the layer on trans and, by recursion, on every descendant.
    /// </summary>
    public void changeLayer(Transform trans, int newLayer)
    {
        trans.gameObject.layer = newLayer;
        foreach (Transform ntrans in trans)
        {
            changeLayer(ntrans, newLayer);
        }
    }

    private bool isImmobilized()
    {

        // Searches the whole scene for Immobilizer tags on each call, which means on every physics
        // step.
        GameObject[] tempTags = GameObject.FindGameObjectsWithTag("Immobilizer");


        for (int i = 0; i < tempTags.Length; i++)
        {

            Collider[] tempColliders = tempTags[i].GetComponents<Collider>();

            if (tempColliders.Length > 0)
            {
                for (int j = 0; j < tempColliders.Length; j++)
                {

                    // Bounds are world-space axis-aligned boxes, so an overlap of the boxes counts
                    // even when the colliders themselves do not touch. The first hit makes the
                    // body kinematic and ends the search.
                    if (thisCollider.bounds.Intersects(tempColliders[j].bounds))
                    {
                        // An unassigned or destroyed Unity object converts to false, so without
                        // rigidB the method still returns its true or false result.
                        if (rigidB)
                        {
                            rigidB.isKinematic = true;
                        }
                        return true;
                    }

                }
            }

        }
        // With no overlap, the body is made non-kinematic again, so leaving an Immobilizer frees
        // the robot on the next step.
        if (rigidB)
        {
            rigidB.isKinematic = false;
        }
        return false;

    }
}
