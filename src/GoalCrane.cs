using UnityEngine;
using UnityEngine.SceneManagement;

public class GoalCrane : MonoBehaviour {
    public GameObject[] robots;

    // Use this for initialization
    void Start () {
		
	}

    //Diese Methode wird im Kinder-Skript durch den Startvorgang der Episode aufgerufen...
    public void chooseRobot(string robotName)
    {
        //Sehr hässlich gelöst, leider hat die interne Namensgebung der Roboter dazu geführt.
        int index;
        // Unknown names fall back to index 0, the same as "Alice".
        switch(robotName)
        {
            case "Alice":
                index = 0;
                break;
            case "Bob":
                index = 1;
                break;
            case "Clark":
                index = 2;
                break;
            case "Dennis":
                index = 3;
                break;
            case "Ernest":
                index = 4;
                break;
            default:
                index = 0;
                break;
        }

        // The order of robots must match these indices; exactly one is active, or none if the
        // array is shorter than the index.
        for(int i=0; i< robots.Length; i++)
        {
            if(index == i)
            {
                robots[i].SetActive(true);
            }
            else
            {
                robots[i].SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
