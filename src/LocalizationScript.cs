using UnityEngine;

public class LocalizationScript : MonoBehaviour {
    /// <summary>
    /// Static and read only in Start, so a change affects only objects started afterwards.
    /// </summary>
    public static int LANGUAGE = 0;

    /// <summary>
    /// The order of every text pair: English first, then German.
    /// </summary>
    public enum Language
    {
        EN,
        DE
    }

    public enum ElementType
    {
        Texture,
        Text,
        GameObject
    }

    //index of GameObjects
    public Texture[] textures;
    public int materialIndex;

    //index of texts
    public string[] texts; //can be also just an array with one string inside

    public GameObject[] objects;

    public ElementType type = ElementType.Text;
    
	// Use this for initialization
	void Start () {
        //kind of a Switch
        switch(type)
        {
            //change a texture inside a texture-array
            case ElementType.Texture:
                // Every array needs an entry at the current LANGUAGE.
                GetComponent<Renderer>().materials[materialIndex].mainTexture = textures[LANGUAGE];
                break;
            //just change text
            case ElementType.Text:
                // Literal "\n" becomes a line break, and one space after a break is dropped: "A\\n
                // B" becomes "A", newline, "B".
                GetComponent<TextMesh>().text = texts[LANGUAGE].Replace("\\n", "\n").Replace("\n ", "\n");
                break;
            case ElementType.GameObject:
                for (int i=0; i<objects.Length; i++)
                {
                    // If LANGUAGE is past the end, every object is hidden.
                    objects[i].SetActive(i == LANGUAGE);
                }
                break;
                
            default:
                break;
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
