using UnityEngine;

/// <summary>
/// Plays its clips through the object's AudioSource.
/// </summary>
public class SoundScript : MonoBehaviour {

	public AudioClip[] clips;

	public void playSound(int index){
		AudioSource source = GetComponent<AudioSource>();
		source.clip = clips[index];
		source.Play();
	}

	public void playRandomSound(){
		playSound(Random.Range(0, clips.Length));
	}

	/// <summary>
	/// The last clip comes only about once in rareness plays; otherwise one of the others.
	/// </summary>
	public void playRandomSoundWithRareLast(int rareness){
		if (Random.Range(0, rareness) == 0) {
			playSound(clips.Length - 1);
		} else {
			playSound(Random.Range(0, clips.Length - 1));
		}
	}
}
