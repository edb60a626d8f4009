/*
 * Loads the scene named Main Menu, which must be in the build settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SplashScreenScript : MonoBehaviour {

    public void goToMenu(){
        SceneManager.LoadScene("Main Menu");

	}


}
