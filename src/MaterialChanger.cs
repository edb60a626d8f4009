/*
 * Cycles a material's main texture through textures at a fixed interval. Only the first instance
 * to wake animates; later instances disable themselves.
 */
using UnityEngine;

public class MaterialChanger : MonoBehaviour {
    public Material material;
    public Texture[] textures;
    public float timeBetweenChanges=0.2f;

    private float timeSinceLastChange;
    private int lastIndex;

    private static MaterialChanger _instance;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            enabled = false;
            return;
        }
    }

    // Update is called once per frame
    void Update () {
        // A non-positive interval changes the texture every frame. Subtracting instead of zeroing
        // carries the extra time over: with 0.25 s elapsed and an interval of 0.2 s, 0.05 s is
        // kept.
        if (timeBetweenChanges > 0)
        {
            timeSinceLastChange += Time.deltaTime;

            if (timeSinceLastChange > timeBetweenChanges)
            {
                timeSinceLastChange -= timeBetweenChanges;
                changeMaterials();
            }
        }
        else
        {
            changeMaterials();
        }
	}

    void changeMaterials()
    {
        // lastIndex starts at 0 and is incremented first, so the first change shows textures[1].
        lastIndex++;

        if(lastIndex >= textures.Length)
        {
            lastIndex = 0;
        }

        material.mainTexture = textures[lastIndex];
    }
}
