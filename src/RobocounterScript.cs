/*
 * Shows a number by keeping just one entry of signs active, the one at index count; setUp,
 * increase and decrease each hide every sign before showing the new one.
 */
using UnityEngine;

public class RobocounterScript : MonoBehaviour{
    public GameObject[] signs;
    public int count;

    public void Start() { 
        setUp();
    }

    public void setUp() {
        foreach (GameObject sign in signs) {
            sign.SetActive(false);
        }
        signs[count].SetActive(true);       
    }

    public int increase() {
        count++;
        foreach (GameObject sign in signs) {
            sign.SetActive(false);
        }       
        signs[count].SetActive(true);
        return count;
    }

    public int decrease()
    {
        // count stops at zero, so further calls return 0 and leave the signs unchanged.
        if (count > 0)
        {
            count--;
            foreach (GameObject sign in signs)
            {
                sign.SetActive(false);
            }
            signs[count].SetActive(true);
        }
        return count;
    }
}
