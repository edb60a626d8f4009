using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Audio;

public class ConsecutiveLevelMusicScript : MonoBehaviour
{
    private static ConsecutiveLevelMusicScript _instance;

    private void Awake()
    {
        // First we check if there are any other instances conflicting
        if (_instance != null)
        {
            AudioSource existingAudio = _instance.gameObject.GetComponent<AudioSource>();
            AudioSource newAudio = this.gameObject.GetComponent<AudioSource>();
            // If either object lacks an AudioSource, neither is destroyed and both persist.
            if(existingAudio!=null && newAudio!=null)
            { 
                if (existingAudio.clip == newAudio.clip)
                {
                    //if that is the case, we destroy this new instance
                    DestroyThis();
                }
                else
                {
                    //if that is not the case, we destroy the other Instance
                    _instance.DestroyThis();
                    //and reassign the "main" instance to this one, since this one just got loaded
                    _instance = this;
                }
            }
        }
        else
        {
            //from now on, this is the main instance
            _instance = this;
        }
        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(this.gameObject);
    }

    public void DestroyThis()
    {
        Destroy(this.gameObject);
    }
}
