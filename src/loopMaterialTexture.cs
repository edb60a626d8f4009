using UnityEngine;

/// <summary>
/// Loops a material through its textures while animated; stopping shows the first one again.
/// </summary>
public class loopMaterialTexture : MonoBehaviour {

	public Material material;
	public Texture[] textures;
	public float timeBetweenChanges = 0.2f;

	private int index;

	public void startAnimation(){
		CancelInvoke("nextTexture");
		InvokeRepeating("nextTexture", timeBetweenChanges, timeBetweenChanges);
	}

	public void stopAnimation(){
		CancelInvoke("nextTexture");
		index = 0;
		material.mainTexture = textures[index];
	}

	void nextTexture(){
		index = (index + 1) % textures.Length;
		material.mainTexture = textures[index];
	}
}
