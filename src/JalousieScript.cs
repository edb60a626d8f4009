using UnityEngine;
using UnityEngine.SceneManagement;

public class JalousieScript : MonoBehaviour {

    public Texture2D[] randomLoadingTextures;
    public Texture2D welcomeTexture;
    public Material targetMaterial;
    private int curTexture;

	public void randomLoadingTexture() {
	
		// needed for the init loading scene
		string scene = SceneManager.GetActiveScene ().name;
		// The intro scenes always get the welcome picture. The random index excludes the array
		// length.
		if (!scene.Equals ("0_IntroScene") && !scene.Equals ("0_Vorspann")) {
			curTexture = Random.Range (0, randomLoadingTextures.Length);
			targetMaterial.SetTexture ("_MainTex", randomLoadingTextures [curTexture]);
			Debug.Log ("CHANGE MATERIAL " + curTexture);
		} else {
			// manual start texture for the Lobby - no other way atm.
			targetMaterial.SetTexture ("_MainTex", welcomeTexture);
		}
	}
}
